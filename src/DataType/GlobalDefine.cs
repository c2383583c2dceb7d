/*
 * Defines sound categories; an unset enumSoundType field defaults to NoType (zero).
 */
using UnityEngine;

public enum enumSoundType
{
    NoType = 0,
    BGM = 1,
    SE = 2,
    VOICE = 3
}
