/*
 * Serializable pairing of a mission's icon with its background color.
 */
using UnityEngine;

[System.Serializable]
public class MissionMeta
{
    public Sprite Icon;
    public Color BG;
}
