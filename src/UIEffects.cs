/*
 * Plays the gold, cash or energy particle effects when Show is given a string key. Update stops
 * gold and cash after about one second each, counted separately. Energy is never stopped here.
 */
using UnityEngine;

public class UIEffects : MonoBehaviour {

    public ParticleSystem CashEffect;
    public ParticleSystem GoldEffect;
    public ParticleSystem EnergyEffect;
    bool isGoldEffect = false;
    bool isCashEffect = false;
    float timerCash = 0;
    float timerGold = 0;

    void OnEnable()
    {
        // Gold and cash start stopped whenever this component is enabled.
        CashEffect.Stop();
        GoldEffect.Stop();
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        // The timer is not reset by another Show call, so repeated calls still stop the effect one
        // second after the first.
        if (isGoldEffect) { 
        timerGold += Time.deltaTime;
            if (timerGold >= 1)
            {
                timerGold = 0.0f;
                GoldEffect.Stop();
                isGoldEffect = false;
            }
        }
        if (isCashEffect)
        {
            timerCash += Time.deltaTime;
            if (timerCash >= 1)
            {
                timerCash = 0.0f;
                CashEffect.Stop();
                isCashEffect = false;
            }
        }
	}

    public void Show(string typeOfEffect)
    {
        if (typeOfEffect.Equals("gold"))
        {
            GoldEffect.Play();
            isGoldEffect = true;
        }
        if (typeOfEffect.Equals("cash"))
        {
            CashEffect.Play();
            isCashEffect = true;
        }
        if (typeOfEffect.Equals("energy"))
        {
            // Passing true also plays child particle systems. No flag or timer is set, so this
            // effect runs until it stops by itself.
            EnergyEffect.Play(true);
        }
    }
}
