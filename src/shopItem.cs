/*
 * Fills one shop entry's price, DP label and texture, and on click raises the static _clickBuyNow
 * event with its SKU; a handler must be subscribed first.
 */
using UnityEngine;

public class shopItem : MonoBehaviour
{

	public UITexture monyTexture;
	public UILabel price;
	public UILabel dp;
	public string SKU;


	public delegate void ClickBuyNow(string SKU);
	public static event ClickBuyNow _clickBuyNow;


	public void SetData(string _price, string _sale,string _dp,string _sku, Texture2D _mony){

		price.text = _price;
		monyTexture.mainTexture = _mony;
		dp.text = _dp;
		SKU = _sku;

	}



	void OnClick(){
		_clickBuyNow (SKU);
	
	}





}
