/*
 * Shows the selected category name. It starts from the stored category index and, while enabled,
 * updates the label and calls MyPrefab.setCategoriScene whenever a categoriItem raises
 * changeCategori; categoriNames needs an entry for every index.
 */
using UnityEngine;

public class categoriCombo : MonoBehaviour {
	public System.Collections.Generic.List<string> categoriNames;
	public UILabel lb;

	void OnEnable(){
		categoriItem.changeCategori += CategoriItem_changeCategori;
	}
	void OnDisable(){
		categoriItem.changeCategori -= CategoriItem_changeCategori;
	}
	void CategoriItem_changeCategori (int index)
	{
		lb.text = categoriNames[index];
		MyPrefab.setCategoriScene ();
	}

	// Use this for initialization
	void Start () {
		int ind = MyPrefab.getCategorieIndex ();
		lb.text = categoriNames [ind];
	}
}
