/// <summary>
/// An item that the player's mouse buttons use.
/// </summary>
public interface ICoFToolItem {
    void LeftClick();
    void MiddleClick();
    void RightClick();
}
