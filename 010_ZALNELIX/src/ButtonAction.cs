/// <summary>
/// Handler type that takes no arguments and returns nothing, for a button action.
/// </summary>
public delegate void ButtonAction();
