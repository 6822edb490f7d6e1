/// <summary>
/// Play mode picked on the title; a Level round also ends once no can remains.
/// </summary>
public enum GameMode
{
	Casual,
	Level,
}
