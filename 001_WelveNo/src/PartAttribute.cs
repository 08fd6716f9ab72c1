/// <summary>
/// A part attribute with a sort key and its name, value, added and full text.
/// </summary>
public interface PartAttribute
{
	float sort { get; }
	string GettNameText();
	string GetValueText();
	string GetAddText();
	string ToTextString();
}
