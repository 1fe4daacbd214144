/*
 * Stores a bitmap font asset: per-glyph atlas regions, offsets and kerning pairs over one or more
 * page textures. Lookups use a char-keyed dictionary that the charInfosDict getter builds on first
 * read. The build also fills each glyph's UVRegion from its pixel region, originalFontOverScale
 * and page size, and GetOffsets later turns that UV height back into pixels.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

[Serializable]
public class QUALARAFont : ScriptableObject
{
    public bool bold;
    public bool italic;

    public Texture2D[] textures;
    public Texture2D[] controlTextures;

    public int baseLine = 0;
    public int lineSpacing = 0;

    public int fontSize = 0;
    public int[] padding;

    public int numPages;

    public SerializableBitmapCharInfo[] charInfos;

    /// <summary>
    /// Null until charInfosDict is first read, and not refreshed by itself when charInfos changes
    /// later, so call RebuildCharInfoDictionary after editing glyphs.
    /// </summary>
    private Dictionary<char, SerializableBitmapCharInfo> _charInfosDict;
    public string fontName = "arial";

    public int originalFontSize = 24;
    public int originalFontOverScale = 1;
    public int distanceFieldSpread = 2;

    public Dictionary<char, SerializableBitmapCharInfo> charInfosDict { 
        get {
            if (_charInfosDict == null){ 
                RebuildCharInfoDictionary();
            }
            return _charInfosDict;
        }
    }

    public SystemLanguage[] languages = new SystemLanguage[0];

    public const string FONT_OUTPUT_FOLDER = "Assets/UI/Settings/QUALARAFontData";
    public const string COMMON_FONT_OUTPUT_FOLDER = "Assets/Common/QUALARA/QUALARAFontData";
    public const int DISTANCE_FIELD_FONT_SIZE = 24;
    public const int DISTANCE_FIELD_SCALE = 1;
    public const int DISTANCE_FIELD_SPREAD = 2;
    
    public void RebuildCharInfoDictionary()
    {
        _charInfosDict = new Dictionary<char, SerializableBitmapCharInfo>();

        for (int i = 0; i < charInfos.Length; ++i)
        {
            // Duplicate Character values keep the last entry, because the indexer overwrites
            // rather than throws.
            _charInfosDict[(char)charInfos[i].Character] = charInfos[i];
            Rect charInfoRegion = charInfos[i].Region;
            int page = charInfos[i].Page;
            // Example: region x 64 with over-scale 2 on a 256-wide page gives u = 64 / 2 / 256 =
            // 0.125; the other three values follow the same rule.
            Rect uvRect = new Rect(
                    (float)charInfoRegion.x / originalFontOverScale / textures[page].width,
                    (float)charInfoRegion.y / originalFontOverScale / textures[page].height,
                    (float)charInfoRegion.width / originalFontOverScale / textures[page].width,
                    (float)charInfoRegion.height / originalFontOverScale / textures[page].height);         
            // The record is a class shared by the array and the dictionary, so writing UVRegion
            // here updates both.
            charInfos[i].UVRegion = uvRect;
        }
    }

    /// <summary>
    /// Returns the pixel region, not the UV one; unknown characters yield an empty Rect.
    /// </summary>
    public Rect GetRegion(char character)
    {
        SerializableBitmapCharInfo charInfo;
        // get the value
        if (charInfosDict.TryGetValue(character, out charInfo))
        {
            return charInfo.Region;
        }
        // key was not in dictionary, return default
        return new Rect(0f, 0f, 0f, 0f);
    }
    public SerializableBitmapCharInfo GetCharInfo(char character)
    {
        SerializableBitmapCharInfo charInfo;
        // get the value
        if (charInfosDict.TryGetValue(character, out charInfo))
        {
            return charInfo;
        }
        // key was not in dictionary, return default
        return null;
    }

    public void GetOffsets(char character, out int xOffset, out int yOffset, out int xAdvance)
    {
        SerializableBitmapCharInfo charInfo;
        // get the value
        if (charInfosDict.TryGetValue(character, out charInfo))
        {
            xOffset = (int)charInfo.XOffset;
            // Recovers the glyph's pixel height from its UV height, then measures from the
            // baseline. Example: UV height 0.125, over-scale 1 and page height 256 give 32; with
            // baseLine 20 and YOffset 3 the result is 20 - 35 = -15.
            yOffset = (int)baseLine -  ((int)(charInfo.UVRegion.height * originalFontOverScale * (int)textures[charInfo.Page].height) + charInfo.YOffset);
            xAdvance = charInfo.XAdvance;
        }
        else
        {
            xOffset = 0;
            yOffset = 0;
            xAdvance = 0;
        }
    }

    /// <summary>
    /// Scans the left glyph's pairs in order and returns the first whose RightChar matches; returns
    /// 0 when the left glyph is missing, has no pairs or has no match.
    /// </summary>
    public int GetKerningAmount(char leftChar, char rightChar)
    {
        SerializableBitmapCharInfo charInfo;
        // get the value
        if (charInfosDict.TryGetValue(leftChar, out charInfo) && charInfo.KerningPairs != null)
        {
            for (int i = 0; i < charInfo.KerningPairs.Length; ++i)
            {
                if (charInfo.KerningPairs[i].RightChar == rightChar)
                {
                    return charInfo.KerningPairs[i].Amount;
                }
            }
        }
        return 0;
    }
}

[Serializable]
public class SerializableBitmapCharInfo
{
    public int Character;
    public Rect Region;
    public Rect UVRegion;
    public int XOffset;
    public int YOffset;
    public int XAdvance;
    public int Page;
    public SerializableKerningPair[] KerningPairs;
}

[Serializable]
public class SerializableKerningPair
{
    public int LeftChar;
    public int RightChar;
    public int Amount;

    public SerializableKerningPair(char leftChar, char rightChar, int amount)
    {
        LeftChar = leftChar;
        RightChar = rightChar;
        Amount = amount;
    }
}
