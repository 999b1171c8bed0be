using UnityEngine;

/// <summary>
/// On the door prefab: colours the door by the room type it leads to.
/// </summary>
public class MaterializaPuerta : MonoBehaviour {

	public bool fullVisible;
	public int tipo;
	public string orientacion;
	public GameObject GoCube1;
	public GameObject GoCube3;
	public GameObject GoCube5;
	// One per room type, indexed by tipo.
	public Material[] materiales;

	/// <summary>
	/// A door that is not fullVisible keeps only GoCube1, GoCube3 and GoCube5 drawn.
	/// </summary>
	public void materializa()
	{
		foreach(Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.material = materiales[tipo];
			r.enabled = fullVisible || r.gameObject == GoCube1 || r.gameObject == GoCube3 || r.gameObject == GoCube5;
		}
	}
}
