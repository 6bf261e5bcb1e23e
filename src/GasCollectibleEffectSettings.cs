/*
 * An effect settings type that adds nothing to EffectSettings.
 */
using UnityEngine;
using CyleBex;

public class GasCollectibleEffectSettings : EffectSettings
{

}
