/// <summary>
/// What a GenericButton does when released.
/// </summary>
public enum moder {
	Return,
	Options,
	Rate
}
