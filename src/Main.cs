/// <summary>
/// The design canvas that every overlay lays its sprites on.
/// </summary>
public class Main {
	public const int width = 480;
	public const int height = 800;
}
