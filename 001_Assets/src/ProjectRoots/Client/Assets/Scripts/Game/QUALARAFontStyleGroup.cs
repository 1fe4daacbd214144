/*
 * Chooses a font style by current language. GetActiveStyle finds the first override whose language
 * equals LocalizedStringEntry.currentLanguage and resolves its styleRef; otherwise it resolves
 * defaultStyleRef. It reads the asset references, not the directly assigned style fields.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

[Serializable]
public class QUALARAFontStyleGroup : ScriptableObject
{
    [Serializable]
    public class OverridenStyle
    {
        public string language;

        [RequireType(typeof(QUALARAFontStyle))]
        public AssetManagerRef styleRef;

        public QUALARAFontStyle style;
    }

    [RequireType(typeof(QUALARAFontStyle))]
    public AssetManagerRef defaultStyleRef;

    public QUALARAFontStyle defaultStyle;
    public List<OverridenStyle> overridenStyles = new List<OverridenStyle>();

	public QUALARAFontStyle GetActiveStyle()
	{
		int overidenIndex = overridenStyles.FindIndex(x => x.language == LocalizedStringEntry.currentLanguage);
		if(overidenIndex == -1)
		{
			return defaultStyleRef.Get<QUALARAFontStyle>();
		}
		
		return overridenStyles[overidenIndex].styleRef.Get<QUALARAFontStyle>();
	}
}
