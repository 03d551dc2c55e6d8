/*
 * Draws one frame of a grid sprite sheet with Unity's immediate-mode GUI, optionally rotated about
 * its centre. GroupPosition is the on-screen box for a single cell. TexturePosition is the whole
 * texture, placed so the chosen cell falls inside that box. The position, frame, scale and
 * straight-line movement methods update these two rectangles, which paint and paintNumber then
 * draw from.
 */
using UnityEngine;

public class Sprite 
{
	Texture texture ;
	int nRowNumber;
	int nColNumber;
	int MaxIndex;
	Vector2 ScaleSize =new Vector2(1.0f,1.0f);
	float rotateAngle = 0.0f;
	Rect GroupPosition;
	Rect TexturePosition;
	Vector2 va,vb;
	int index;
	float time;

	public Sprite(Texture i_texture,int Col,int Row)
	{
		texture = i_texture;
		nColNumber = Col;
		nRowNumber = Row;
		MaxIndex = Row * Col;
		
		// Rect x and y start at 0, so setting xMax and yMax gives the full texture size, and the
		// cell box is that size divided by the grid.
		TexturePosition.xMax = i_texture.width;
		TexturePosition.yMax = i_texture.height;
		GroupPosition.xMax = TexturePosition.xMax / nColNumber;
		GroupPosition.yMax = TexturePosition.yMax / nRowNumber;
		
	}
	
	public void Scale(Vector2 v2Scale)
	{
		ScaleSize = v2Scale;
		TexturePosition.width = texture.width * v2Scale.x;
		TexturePosition.height = texture.height * v2Scale.y;
		
		GroupPosition.width = TexturePosition.width / nColNumber;
		GroupPosition.height = TexturePosition.height / nRowNumber;
		
	}
	
	public void Rotate(float iangle)
	{
		rotateAngle = iangle;
	}

	public void nextFrame()
	{
		// A step past the last frame is ignored by setFrame and then wraps to frame 0.
		setFrame(++index);
		if(index == MaxIndex)
			setFrame(0);
	}
	
	public void setPosition(int x,int y)
	{
		GroupPosition.x = x;
		GroupPosition.y = y;
	}
	
	public void setFrame(int index)
	{
		if(index >= MaxIndex || index < 0)
			return;
		
		this.index = index;
		
		Vector2 v2Index;
		v2Index.x = index % nColNumber;
		v2Index.y = index / nColNumber;
		
		GroupPosition.width = TexturePosition.width / nColNumber;
		GroupPosition.height = TexturePosition.height / nRowNumber;
		
		// Shifts the texture left and up by whole cells. On a 300-wide, 10-column sheet, frame 7
		// puts x at -210, so cell 7 sits inside the 30-wide box.
		TexturePosition.x = (-GroupPosition.width) * v2Index.x;
		TexturePosition.y = (-GroupPosition.height) * v2Index.y;
	}

	public void paint()
	{
		Vector2 pivotPoint;
		pivotPoint.x = GroupPosition.x + GroupPosition.width * 0.5f;
		pivotPoint.y = GroupPosition.y + GroupPosition.height * 0.5f;
		
		// The rotation is undone after drawing, so later GUI calls are not rotated.
		GUIUtility.RotateAroundPivot(rotateAngle, pivotPoint);
		
		// A single-frame sheet needs no clipping and is drawn directly at the box position.
		if(nRowNumber * nColNumber == 1)
		{
			Rect r = TexturePosition;
			r.x+=GroupPosition.x;
			r.y+=GroupPosition.y;
			GUI.DrawTexture(r,texture);
		}else
		{
			GUI.BeginGroup(GroupPosition);
			GUI.DrawTexture(TexturePosition,texture);
			GUI.EndGroup();
		}
		
		GUIUtility.RotateAroundPivot(-rotateAngle, pivotPoint);
	}
	
	public int paintNumber(int number)
	{
		int x=getX();
		int y=getY();
		int ret=0;
		// Needs at least ten frames; otherwise nothing is drawn and 0 is returned. Negative
		// numbers also draw nothing.
		if(nRowNumber*nColNumber>=10){
			if(number==0){
				setFrame(0);
				paint();
				ret=1;
			}
			// Digits are drawn right to left, one cell width apart. For example, 305 draws 5 at x,
			// 0 at x minus the width and 3 at x minus twice the width, returning 3.
			while(number>0)
			{
				int digit=number%10;
				setFrame(digit);
				paint();
				move(-getWidth(),0);
				number-=digit;
				number/=10;
				ret++;
			}
		}
		// Restoring the start position makes repeated calls draw in the same place.
		setPosition(x,y);
		return ret;
	}
	
	public void move(int x,int y)
	{
		setPosition(getX()+x, getY()+y);
	}

	public int getAllFrameCount()
	{
		return nColNumber*nRowNumber;	
	}
	
	public int getX()
	{
		
		return (int)GroupPosition.x;
	}
	
	public int getY()
	{
		return (int)GroupPosition.y;
	}
	
	public int getWidth() 
	{
		return (int)GroupPosition.width;
	}
	
	public int getHeight()
	{
		return (int)GroupPosition.height;
	}
	
	public int getMaxIndex(){
		return MaxIndex;
	}
	
	public bool isColide(Vector2 v)
	{
		return isColide((int)v.x,(int)v.y);
	}
	
	public bool isColide(int x1,int y1)
	{	
		int w1=1;
		int h1=1;
		int x2=getX();
		int y2=getY();
		int w2=getWidth();
		int h2=getHeight();
		
		// The point is treated as a 1×1 box and the edges are inclusive. A box at x 370 with width
		// 100 therefore accepts x from 369 to 470.
		if(x1+w1>=x2 && y1+h1>=y2 && x2+w2>=x1 && y2+h2>=y1)
		{
			return true;
		}
		
		return  false;
	}
	
	public void setPathPosition(float vax,float vay,float vbx,float vby)
	{
		this.time=0;
		va.x=vax;
		va.y=vay;
		vb.x=vbx;
		vb.y=vby;
	}
	
	public bool nextPosition(float delattime)
	{
		// time sums the deltas passed in, and the move finishes when it reaches 1; Lerp clamps
		// anything beyond that.
		time+=delattime;
		int xp=(int)Mathf.Lerp(va.x, vb.x, time);
		int yp=(int)Mathf.Lerp(va.y, vb.y, time);
		setPosition(xp,yp);
		
		if(time>=1){
			time=1;
			return true;
		}
		return false;
	}
	
	public string toString()
	{
		return getX()+" "+getY();
	}
	
}
