
/// <summary>
/// Вызывается, когда меняется контигент.
/// </summary>
/// <param name="index">Индекс нового выбранного контингента (id)</param>
public delegate void OnContingentChanged(int index);
