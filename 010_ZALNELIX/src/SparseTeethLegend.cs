/*
 * Fills two labels, under BoyTextRoot and GirlTextRoot, with legend titles from a
 * SparseTeethControl model. Awake creates both labels, so OnCurrentAgeModeChanged must run after
 * it. Each call looks up the "man" and "woman" entries and writes their titles, or empty text when
 * an entry is absent.
 */
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;

internal class SparseTeethLegend : MonoBehaviour
{
    public GameObject BoyTextRoot;
    
    public GameObject GirlTextRoot;
    
    private GameObject mBoyText;
    private GameObject mGirlText;
    
    private void Awake()
    {
        mBoyText = FlyingText.GetObject(string.Empty, Vector3.zero, Quaternion.Euler(90, 180f, 0f), 0.5f, 0.1f, TextAnchor.MiddleLeft, 
            null, 1.0f);
        mBoyText.SetParent(BoyTextRoot, true);

        mGirlText = FlyingText.GetObject(string.Empty, Vector3.zero, Quaternion.Euler(90, 180f, 0f), 0.5f, 0.1f, TextAnchor.MiddleLeft,
            null, 1.0f);
        mGirlText.SetParent(GirlTextRoot, true);
    }
    
    public void OnCurrentAgeModeChanged(SparseTeethControl model)
    {
        // FirstOrDefault takes the first match, so later entries with the same key are ignored,
        // and the key comparison is case-sensitive.
        var legend = model.SparseTeethLegend.FirstOrDefault(p => p.Key.Equals("man"));
        string boyString = string.Empty;
        if(legend != null)
            boyString = legend.Title;
        legend = model.SparseTeethLegend.FirstOrDefault(p => p.Key.Equals("woman"));
        string girlString = string.Empty;
        if(legend != null)
            girlString = legend.Title;
        
        FlyingText.UpdateObject(mBoyText, boyString);
        FlyingText.UpdateObject(mGirlText, girlString);
    }
}
