/*
 * A debug viewer for role prefabs. At startup it instantiates every prefab under
 * Resources/Prefabs/Role, hidden and keyed by name. OnGUI then shows one button per role until one
 * is chosen, then one button per motion of that role's RoleBase, plus a cancel button that clears
 * the choice and hides every role.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowAllRoles : MonoBehaviour {

    public Dictionary<string, GameObject> roles = new Dictionary<string, GameObject>();
    RoleBase curRb;
    void Start()
    {
        var gos = Resources.LoadAll<GameObject>("Prefabs/Role");
        for (int i = 0; i < gos.Length; i++)
        {
            string key = gos[i].name;
            GameObject go = Object.Instantiate(gos[i], Vector3.zero, gos[i].transform.rotation);
            go.SetActive(false);
            // Dictionary.Add throws if two prefabs share a name.
            roles.Add(key, go);
        }
    }


    void Update()
    {

    }

    void OnGUI()
    {
        if (curRb == null)
        {
            foreach (var p in roles)
            {
                if (GUILayout.Button(p.Key))
                {
                    p.Value.SetActive(true);
                    curRb = p.Value.GetComponent<RoleBase>();
                }
            }
        }
        else
        {
            foreach (var m in curRb.allMotions)
            {
                if (GUILayout.Button(m.name))
                {
                    curRb.PlayAnimation(m.name, true);
                }
            }
            if (GUILayout.Button("CANCLE......"))
            {
                curRb = null;
                foreach (var p in roles)
                {
                    p.Value.SetActive(false);
                }
            }
        }
    }
}
