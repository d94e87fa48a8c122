using UnityEngine.UI;

/// <summary>
/// The input field of the "InputFieldPrefab" that InputTextControlScript fills in: Unity's InputField, whose
/// content type, asterisk, character limit, value-change event and Select it uses as they are.
/// </summary>
public class FixedInputField : InputField
{
}
