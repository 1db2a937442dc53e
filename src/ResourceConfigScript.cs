/*
 * Holds shared icons, gun and mode sprites and the button sound as fields of a singleton
 * component.
 */
using UnityEngine;

/// <summary>
/// 公共美术资源配置，挂在同名预制体上
/// </summary>
public class ResourceConfigScript : Singleton<ResourceConfigScript>
{
    public AudioClip btnAudio;
    public Sprite coinIcon;
    public Sprite diamondIcon;
    public Sprite[] gunSprite;
    public Sprite[] modelIcon;
}
