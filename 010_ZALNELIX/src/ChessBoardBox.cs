using UnityEngine;

/// <summary>
/// Блок программы, управляющий внешним видом и тестурой контейнера
/// </summary>
public class ChessBoardBox : MonoBehaviour
{
    private bool mUseDarkTexture; 

    /// <summary>
    /// Использовать светлую текстуру
    /// </summary>
    public Texture LightTexture;

    /// <summary>
    /// Использовать темную текстуру
    /// </summary>
    public Texture DarkTexture;

    public GameObject Box;

    public BoxCollider BoxCollider;

    /// <summary>
    /// Использовать темную текстуру
    /// </summary>
    public bool UseDarkTexture
    {
        get { return mUseDarkTexture; }
        set
        {
            mUseDarkTexture = value;
            // Setting the value swaps the texture at once; reading .material gives this renderer
            // its own material copy.
            Box.GetComponent<Renderer>().material.mainTexture = value ? DarkTexture : LightTexture;
        }
    }
}
