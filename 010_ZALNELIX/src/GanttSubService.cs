using UnityEngine;

/// <summary>
/// Описывает собо подсервис в графике Ганта
/// </summary>
class GanttSubService : MonoBehaviour
{
    /// <summary>
    /// Панель подсервиса
    /// </summary>
    public GameObject SubServicePanel;

    /// <summary>
    /// Текст подсервиса
    /// </summary>
    public GameObject TextRoot;
}
