/*
 * Bundles a font, its threshold settings, fill, outline and drop-shadow colors, a scale and an
 * optional per-language style group into one asset. IsValid reports whether drawing references are
 * set: the font with its textures, the settings and the outline color, plus the shadow color only
 * when shadows are enabled.
 */
using UnityEngine;
using System;


[Serializable]
public class QUALARAFontStyle : ScriptableObject
{
    public QUALARAFont mFont;    
    public QUALARAFontSettings mFontSettings;
    public QUALARAColor mColor;
    public QUALARAColor mOutlineColor;
    public bool mDropsShadow;
    public QUALARAColor mDropShadowColor;
    public QUALARAColor mDropShadowOutlineColor;
    public Vector2 mDropShadowDir;

    public float scale = 0.24f;
                    
    public bool IsValid()
    {
        if (mFont == null)
        {
            return false;
        }
        if (mFont.textures == null)
        {
            return false;
        }
        if (mFontSettings == null)
        {
            return false;
        }
        if (mOutlineColor == null)
        {
            return false;
        }
        if (mDropsShadow && mDropShadowColor == null)
        {
            return false;
        }
        return true;
    }

    public bool mEnableStyleGroup;
    [RequireType(typeof(QUALARAFontStyleGroup))]
    public AssetManagerRef mStyleGroupRef;

    public QUALARAFontStyleGroup mStyleGroup;
    public Material[] mMaterials;
}
