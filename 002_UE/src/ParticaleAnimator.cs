using UnityEngine;

//该脚本使粒子系统不受Time.timeScale影响而不断运行
public class ParticaleAnimator : MonoBehaviour
{

    double lastTime;
    ParticleSystem particle;

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    // Use this for initialization
    void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        // Real elapsed time, so the effect keeps moving even while timeScale is 0.
        float realTime = Time.realtimeSinceStartup - (float)lastTime;

        // Advances by the real delta without restarting, as Update already runs every frame.
        particle.Simulate(realTime, true, false);

        lastTime = Time.realtimeSinceStartup;
    }
}
