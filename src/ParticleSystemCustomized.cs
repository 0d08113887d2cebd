using UnityEngine;

/// <summary>
/// Particles are driven by real time, so they play normally while timeScale is 0 or slowed.
/// </summary>
public class ParticleSystemCustomized : MonoBehaviour
{

	float paticleStartTime;
	float paticleDeltaTime;
	ParticleSystem particleSys;
    // Use this for initialization
    void Awake()
    {
		particleSys = GetComponent<ParticleSystem>();
    }

    void OnEnable()
    {
        // Enabling again restarts playback from zero.
        paticleStartTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        paticleDeltaTime = Time.realtimeSinceStartup - paticleStartTime;
        // Simulate restarts by default, so each frame re-simulates from the start up to the
        // elapsed real time.
        particleSys.Simulate(paticleDeltaTime);
    }
}
