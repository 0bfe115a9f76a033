/// <summary>
/// Three values, Image 0 (the default), SpriteRenderer 1 and Null 2.
/// </summary>
public enum AdditionalAnimationType
{
    Image, SpriteRenderer, Null
}
