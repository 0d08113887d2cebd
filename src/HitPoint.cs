/*
 * Relays detection and damage for one part of the ShipEnemy held in _Parent. doDetect sets the
 * SphereCollider radius and enables it. OnTriggerEnter then alerts the parent when a "Player"
 * collider enters, or, once the parent is alerted and alert spreading is on, alerts any un-alerted
 * "NPC" it touches. ApplyDamage forwards damage to the parent with this object's Rigidbody.
 */
using UnityEngine;

public class HitPoint : MonoBehaviour
{
    bool canDetectPlayer = false;
    bool canAllowAlert = false;
    bool canAlertOthers = false;
    public ShipEnemy _Parent;

    public float Damage;

    public bool isBombDie;

    void OnTriggerEnter(Collider Coll)
    {
        // When alerting is allowed through doDetect, any trigger contact turns on alerting of
        // others.
        if (canAllowAlert)
        {
            canAlertOthers = true;
        }

        if (canDetectPlayer && Coll.tag == "Player")
        {
            //I saw you. Lets kill you!
            _Parent.CanAlert(true);
            _Parent.Detector.SetActive(false);
        }
        else
        {
            //Someone is fighting. I can see him, I'll join his fight!
            if (_Parent.statusAlert() && canAlertOthers)
            {
                if (Coll.tag == "NPC")
                {
                    // Expects each "NPC" collider to carry a HitPoint.
                    if (!Coll.gameObject.GetComponent<HitPoint>()._Parent.statusAlert())
                    {
                        Coll.gameObject.GetComponent<HitPoint>()._Parent.CanAlert(true);
                    }
                }
            }
        }
    }

    public void doDetect(float radius, bool value, bool alertOthers)
    {
        canDetectPlayer = value;
        canAllowAlert = alertOthers;
        GetComponent<SphereCollider>().radius = radius;
        GetComponent<SphereCollider>().enabled = value;
    }

    public void alertOthers(bool value)
    {
        canAlertOthers = value;
    }

    public void ApplyDamage(bool isGrenade)
    {
        _Parent.getDamage(Damage, GetComponent<Rigidbody>(), isGrenade);
    }

    public void ApplyDamage(float _weaponDamage, bool isGrenade)
    {
        // Ignored when isBombDie is set; the single-argument overload uses the Damage field and
        // has no such check.
        if (isBombDie)
        {
            return;
        }
        _Parent.getDamage(_weaponDamage, GetComponent<Rigidbody>(), isGrenade);
    }
}
