/*
 * Keeps only the first instance: later copies destroy their GameObject at Start.
 */
using UnityEngine;

public class StartClockin : MonoBehaviour
{
    private static bool IsClose;

    private void Start()
    {
        if (IsClose)
        {
            Destroy(gameObject);
            return;
        }

        IsClose = true;
    }
}
