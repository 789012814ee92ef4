/*
 * Plain data component holding lifeMiktari, bonusMiktari, money and life values.
 */
using UnityEngine;

public class LifeBonusAdedi : MonoBehaviour {
    public int lifeMiktari;
    public int bonusMiktari;
    public bool money;
    public bool life;

}
