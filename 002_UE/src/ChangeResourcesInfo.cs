/*
 * Syncs a Dropdown with ResourceManager.resIndex: Start shows the stored index after 0.1 s, and
 * SetResIndex writes the selection back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeResourcesInfo : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<Dropdown>().value = ResourceManager.Instance.resIndex;
    }

    public void SetResIndex()
    {
        int index = GetComponent<Dropdown>().value;

        ResourceManager.Instance.resIndex = index;
    }
}
