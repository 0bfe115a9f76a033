/// <summary>
/// Two values: BelowUI is 0 and the default, AboveUI is 1.
/// </summary>
public enum CanvasType {
    BelowUI, AboveUI
}
