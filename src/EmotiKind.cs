/// <summary>
/// Kinds of emote icon; ShapeEvent passes exclamation to Billboard.EmotiActivation.
/// </summary>
public enum EmotiKind
{
	heart,
	z,
	face,
	glass,
	exclamation
}
