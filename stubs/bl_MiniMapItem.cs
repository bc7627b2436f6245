// Stand-in for the minimap asset's item, which cannot be had: it holds the icon that marks its object on the minimap.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour {

	public GameObject icon = new GameObject ("MiniMapIcon");

	public void DestroyItem (bool destroy) {
		icon.SetActive (false);
	}
}
