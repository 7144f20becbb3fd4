using UnityEngine;
using SimpleJSON;

/// <summary>
/// The parsed JSON of a text resource.
/// </summary>
public class DataJSON {

	public JSONNode data;


	public DataJSON (string name) {

		TextAsset asset = (TextAsset)Resources.Load(name);
		data = JSONNode.Parse(asset.text);
	}
}
