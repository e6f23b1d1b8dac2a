/// <summary>
/// What a GenericButton does when released.
/// </summary>
public enum ButtonMode {
	Return,
	Options,
	Rate
}
