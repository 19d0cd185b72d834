/// <summary>
/// Callback given one int selection value, returning nothing.
/// </summary>
public delegate void CallbackPopupObject(int select);
