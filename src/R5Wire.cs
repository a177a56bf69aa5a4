using UnityEngine;

/// <summary>
/// One wire end, shown with the sprite named after its colour.
/// </summary>
public class R5Wire : MonoBehaviour {
	public enum R5WireType {
		Red,
		Blue,
		Green,
		Yellow,
		Purple
	}

	public UISprite sprite;

	[HideInInspector]
	public R5WireType type;
	[HideInInspector]
	public bool isConnected;

	public void Setup(R5WireType type, PanelR5ConnectWires panel){
		this.type = type;
		sprite.spriteName = type.ToString();
	}

	public void DisableWire(){
		gameObject.SetActive(false);
	}
}
