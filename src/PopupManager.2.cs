using UnityEngine;

public delegate void CallbackPopupObject(PopupObject _popuoObject);

/// <summary>
/// Plain data carrier for one popup request; the callback receives this same object back so the
/// handler can read its price and type.
/// </summary>
public class PopupObject
{
	public string text = string.Empty;
	public PopupManager.PopupType type;
	public PopupManager.PopupStyle style;
    public int price_type;
	public int price;
	public CallbackPopupObject onCallbakPopupObject;

	// Construct
    public PopupObject(string _text, PopupManager.PopupType _type, PopupManager.PopupStyle _style, int _price_type, int _price, CallbackPopupObject onCallback)
	{
		text = _text;
		type = _type;
		style = _style;
        price_type = _price_type;
		price = _price;
		onCallbakPopupObject = onCallback;
	}
}
