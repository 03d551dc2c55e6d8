/*
 * Touch-gesture callbacks an implementer must supply; the bool-returning ones hand a result back
 * to the caller.
 */
using UnityEngine;

public interface OnGestureListener {
	bool onDown(Vector2 mousePos);
	bool onUp(Vector2 mousePos);
	void onShowPress(Vector2 e);
	void onLongPress(Vector2 e);
	bool onScroll(Vector2 e1, Vector2 e2, float distanceX, float distanceY);
	bool onFling(Vector2 e1, Vector2 e2, float velocityX, float velocityY);
	bool onSingleTapUp(Vector2 e);
}
