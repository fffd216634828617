/*
 * Board and input checks for the MainControl partial class, plus a helper that spawns the
 * skill-max effect.
 */
using DG.Tweening;
using UnityEngine;

public partial class MainControl : MonoBehaviour
{
    private bool IsSpecialCurrent()
    {
        for (int i = 0; i < M; i++)
        {
            for (int j = 0; j < N; j++)
            {
                // Inactive cells, obstacles and empty cells are skipped, so only placed elements
                // are matched against eTypeList.
                if (!mapInfo[i, j].isActive || mapInfo[i, j].isObstacle || mapInfo[i, j].ele == null)
                {
                    continue;
                }

                if (eTypeList.Contains(mapInfo[i, j].ele.eleInfo.eleType))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsCanClickUI()
    {
        // Clicks are also refused while LeaderPlayer is leading.
        return IsCanInput() && !LeaderPlayer.instance.isLeading;
    }

    private static void SpawnSkillMaxEffect()
    {
        ResourceManager.Instance.GetEffect("eff_jinengmax", null, GameUiManager.Instance.skillButtonPos + Vector3.forward);
    }

    private static bool IsCode48Element(ElementInfo item)
    {
        // This is an exact string comparison, so "048" would not match.
        return item.code == "48";
    }

}
