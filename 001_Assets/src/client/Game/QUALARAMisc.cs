/*
 * Holds two UI helpers. QUALARATextShortener, running in edit mode too, checks a sibling
 * QUALARAText each LateUpdate and, when its text changes, writes back the longest prefix that fits
 * maxWidth with a postfix. QUALARATextureAsset holds an image's four material variants and scale-9
 * borders; CreateRuntimeTextureAsset builds one from textures and GetMat picks the variant for a
 * draw.
 */
using System.Collections.Generic;

using UnityEngine;

#region QUALARATextShortener

[ExecuteInEditMode]
public class QUALARATextShortener : MonoBehaviour
{
	/// <summary>
	/// Last text processed; the shortening pass runs only when the component's text differs from
	/// it.
	/// </summary>
	private string _text;
	
	public string shortenedPostfix = "...";
	
	void LateUpdate ()
	{
		QUALARAText qualaraText = GetComponent<QUALARAText>();
		
		if (_text != qualaraText.text)
		{
			_text = qualaraText.text;
			
			string shortText = string.Empty;
			// Grows the prefix one character at a time and measures it with the postfix; at full
			// length the whole text is measured alone. Example: for "Hello", if "Hell..." is the
			// first too wide, the result is "Hel...".
			for (int i = 1; i <= _text.Length; ++i)
			{
				if (i < _text.Length)
				{				
					shortText = _text.Remove(i, _text.Length - i) + shortenedPostfix;
				}
				else
				{
					shortText = _text;
				}
				
				if (qualaraText.CalculateTextBounds(shortText, true).width > qualaraText.maxWidth)
				{
					// Steps back one character; if even the first character plus postfix is too
					// wide, only the postfix remains.
					shortText = _text.Remove(i-1, _text.Length - i + 1) + shortenedPostfix;
					break;
				}
			}
			
			qualaraText.SetUnlocalizedText(shortText, false);
		}
	}
}

#endregion

public class QUALARATextureAsset : ScriptableObject
{
	public Material mat;
	public Material opaqueMat;
	
	public Material desatMat;
	public Material opaqueDesatMat;
	
	public int textureWidth;
	public int textureHeight;
	public Rect rect = new Rect(0, 0, 1, 1);
	
	public bool isUsingAtlas;
	
	public int scale9GridBorderLeft;
	public int scale9GridBorderRight;
	public int scale9GridBorderTop;
	public int scale9GridBorderBottom;

	[HideInInspector]
	public bool generatedAtRuntime = false;

	public enum QUALARATextureCompressionSettings { Block4Alpha8, Block4, RGBA32 };
    public QUALARATextureCompressionSettings textureSettings;

    public bool scale9GridHideCenter = false;

	/// <summary>
	/// Builds a non-atlas RGBA32 asset whose four materials share the texture; with hasAlpha all
	/// use Alpha8 shaders, so opaque and normal variants match.
	/// </summary>
	static public QUALARATextureAsset CreateRuntimeTextureAsset(Texture2D texture, Texture2D alphaTexture = null, bool hasAlpha = false, int scale9gridLeft = 0, 
		int scale9gridRight = 0, int scale9gridTop = 0, int scale9gridBottom = 0, bool hideScale9Center = false)
	{
		QUALARATextureAsset textureAsset = CreateInstance<QUALARATextureAsset>();
		textureAsset.isUsingAtlas = false;
        textureAsset.textureSettings = QUALARATextureCompressionSettings.RGBA32;
		textureAsset.textureWidth = texture.width;
		textureAsset.textureHeight = texture.height;
		textureAsset.scale9GridBorderLeft = scale9gridLeft;
		textureAsset.scale9GridBorderRight = scale9gridRight;
		textureAsset.scale9GridBorderTop = scale9gridTop;
		textureAsset.scale9GridBorderBottom = scale9gridBottom;
		textureAsset.scale9GridHideCenter = hideScale9Center;
		
		// Create materials	
		textureAsset.mat = new Material(GetShaderForMaterial(false, hasAlpha, false));
		textureAsset.opaqueMat = new Material(GetShaderForMaterial(true, hasAlpha, false));
		textureAsset.desatMat = new Material(GetShaderForMaterial(false, hasAlpha, true));
		textureAsset.opaqueDesatMat = new Material(GetShaderForMaterial(true, hasAlpha, true));
		textureAsset.mat.mainTexture = texture;
		textureAsset.opaqueMat.mainTexture = texture;
		textureAsset.desatMat.mainTexture = texture;
		textureAsset.opaqueDesatMat.mainTexture = texture;

		// An alpha texture reaches the materials only when hasAlpha is true; otherwise an error is
		// logged and it is dropped.
		if(alphaTexture != null)
		{
			if(hasAlpha == false)
			{
				Debug.LogError("has alpha is not set, but there is an alpha texture");
			}
			else
			{
				textureAsset.mat.SetTexture("_AlphaTex", alphaTexture);
				textureAsset.opaqueMat.SetTexture("_AlphaTex", alphaTexture);
				textureAsset.desatMat.SetTexture("_AlphaTex", alphaTexture);
				textureAsset.opaqueDesatMat.SetTexture("_AlphaTex", alphaTexture);
			}
		}
		
		textureAsset.generatedAtRuntime = true;
		return textureAsset;
	}
	

	/// <summary>
	/// alpha8 takes precedence over opaque: with alpha8 set, only desat changes the shader.
	/// </summary>
	static public Shader GetShaderForMaterial(bool opaque, bool alpha8, bool desat)
	{
		if (alpha8)
		{
			if (desat)
			{
				return Shader.Find("Hidden/QUALARAImage Alpha8 Desat");
			}
			else
			{
				return Shader.Find("Hidden/QUALARAImage Alpha8");
			}
		}
		else if (opaque)
		{
			if (desat)
			{
				return Shader.Find("Hidden/QUALARAImage Opaque Desat");
			}
			else
			{
				return Shader.Find("Hidden/QUALARAImage Opaque");
			}
		}
		else
		{
			if (desat)
			{
				return Shader.Find("Hidden/QUALARAImage Desat");
			}
			else
			{
				return Shader.Find("Hidden/QUALARAImage");
			}
		}
	}
	
	public Material GetMat(bool desat, float alpha)
	{
		// Only Block4 assets drawn with alpha other than exactly 1f get an opaque variant; every
		// other case gets mat or desatMat by the desat flag.
		if (textureSettings == QUALARATextureAsset.QUALARATextureCompressionSettings.Block4 && alpha != 1f)
		// alpha8 always has transparency so no need to check that twice
		{
			if (desat)
			{
				return opaqueDesatMat;
			}
			else
			{
				return opaqueMat;
			}
		}
		
		if (desat)
		{
			return desatMat;
		}
		else
		{
			return mat;
		}
	}					
}
