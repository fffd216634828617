/*
 * Hides its object in Awake, then after WaitTime a Timer plays SoundMsg, reactivates the object
 * and starts animation AniIndex on Role. If NextIndex is not -1, a second timer plays NextIndex
 * once the length of the first animation has passed.
 */
using UnityEngine;

public class LatePlayAni : MonoBehaviour
{
    public float WaitTime;
    public int AniIndex;
    public int NextIndex = -1;
    public RoleBase Role;
    public string SoundMsg;

    private void Awake()
    {
        gameObject.SetActive(false);
        Timer.createTimer("role").startTiming(WaitTime, () =>
        {
            SoundControl.Instance.PlaySound(SoundMsg);
            gameObject.SetActive(true);
            Role.PlayAnimtion(AniIndex);
            if (NextIndex != -1)
            {
                var intlong = Role.GetAnimtionLength(AniIndex);
                Timer.createTimer("x").startTiming(intlong, () =>
                {
                    Role.PlayAnimtion(NextIndex);
                }, null, false, false, true);
            }
        }, null, false, false, true);
    }

    void Doit()
    {
    }
}
