/*
 * Empty Start and Update hooks, so this component does nothing itself.
 */
#region

using UnityEngine;

#endregion

public class RastaGrid : MonoBehaviour
{
    private void Start()
    {
    }


    private void Update()
    {
    }
}
