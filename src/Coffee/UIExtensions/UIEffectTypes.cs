using UnityEngine;

namespace Coffee.UIExtensions
{
	/// <summary>
	/// Effect area.
	/// </summary>
	public enum EffectArea
	{
		RectTransform,
		Fit,
		Character,
	}

	/// <summary>
	/// Effect mode.
	/// </summary>
	public enum EffectMode
	{
		/// <summary>
		/// None comes first in this enum and BlurMode, so a default-initialised field holds None.
		/// </summary>
		None,
		Grayscale,
		Sepia,
		Nega,
		Pixel,
	}

	/// <summary>
	/// Blur Filter.
	/// </summary>
	public enum BlurMode
	{
		None,
		FastBlur,
		MediumBlur,
		DetailBlur,
	}


	/// <summary>
	/// Color mode.
	/// </summary>
	public enum ColorMode
	{
		Multiply,
		Fill,
		Add,
		Subtract,
	}


	/// <summary>
	/// Parameter texture interface.
	/// </summary>
	public interface IParameterTexture
	{
		/// <summary>
		/// Implementers must allow parameterIndex to be written, but ptex only needs a getter.
		/// </summary>
		int parameterIndex { get; set; }
		ParameterTexture ptex { get; }
	}

	/// <summary>
	/// Shadow style.
	/// </summary>
	public enum ShadowStyle
	{
		None,
		Shadow,
		Outline,
		Outline8,
		Shadow3,
	}
}
