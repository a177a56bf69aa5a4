/// <summary>
/// Adds no members, so it behaves exactly as PanelMiniGameBase, whose Awake builds the info panel.
/// </summary>
public class PanelR8Call : PanelMiniGameBase {
}
