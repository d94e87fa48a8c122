using System;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

namespace RatingTableElements
{
	/// <summary>
	/// Base class for table content; Rebuild sets initialized only after the first RebuildLocal has
	/// finished.
	/// </summary>
	public abstract class RatingTableElement : MonoBehaviour
	{
		public RatingTablePrefabs Prefabs { get; set; }

		public string Id { get; set; }

		protected Action<evvoLin.Platform.Entity.Event> eventRaiserDelegate;

		protected bool initialized = false;

		public Action<evvoLin.Platform.Entity.Event> EventRaiserDelegate { set { eventRaiserDelegate = value; } }

		public evvoLin.Platform.Entity.RatingTableElement LayoutElement { get; set; }

		public void Rebuild()
		{
			RebuildLocal();
			initialized = true;
		}

		/// <summary>
		/// Classes that derrive from RatingTableElement should override this method in order to custom behaviour
		/// </summary>
		protected abstract void RebuildLocal();
	}

	[Serializable]
	public class RatingTablePrefabs
	{
		[SerializeField]
		private GameObject fiveCube;
		[SerializeField]
		private GameObject scrollArrow;
		[SerializeField]
		private GameObject volumetricCell;
		[SerializeField]
		private GameObject columnBox;
		[SerializeField]
		private GameObject cellSelection;

		public GameObject FiveCube { get { return fiveCube; } }
		public GameObject ScrollArrow { get { return scrollArrow; } }
		public GameObject VolumetricCell { get { return volumetricCell; } }
		public GameObject ColumnBox { get { return columnBox; } }
		public GameObject CellSelection { get { return cellSelection; } }
	}

	public static class RatingTableTools
	{
		/// <summary>
		/// Gets world scale of current transform
		/// </summary>
		/// <param name="transform">Transform</param>
		/// <returns>Vector3 with current world scale</returns>
		public static Vector3 WorldScale(this Transform transform)
		{
			return transform.localToWorldMatrix * Vector3.one;
		}

		/// <summary>
		/// Creates "infinite" spread nine-rect sprite that has all space for parentScene.
		/// </summary>
		/// <param name="parent">Parent transform</param>
		/// <param name="intSize">Size of resulting nine-rect</param>
		/// <param name="skinName">Skin style for nine-rect</param>
		/// <returns>Instance of NineRect</returns>
		public static NineRect EmbedNineRect(this Transform parent, IntSize intSize, string skinName = "")
		{
			var worldScale = WorldScale(parent);
			var screenAspectRatio = worldScale.x / worldScale.y;
			int width = intSize.Width;
			int height = intSize.Height;
			// In a wide parent, height follows the y scale and width follows y times the ratio, so
			// both axes share one scale factor.
			if (screenAspectRatio > 1)
			{
				height = (int)(height * worldScale.y);
				width = (int)(width * worldScale.y * screenAspectRatio);
			}
			else
			{
			    height = (int)(height * worldScale.x / screenAspectRatio);
			    width = (int)(width * worldScale.x);
			}
			var size = new IntSize(width, height);
			SkinDescriptor skin = string.IsNullOrEmpty(skinName) ? Skinner.DefaultSkin : Skinner.GetSkin(skinName);
			var nineRect = NineUI.CreateRect(size, skin, parent.gameObject);
			var gameObject = nineRect.gameObject;

			gameObject.transform.localPosition = new Vector3(-0.5f, 0.5f, 0);
			gameObject.transform.localScale = new Vector3(1f / width, 1f / height, 1);

			return nineRect;
		}
		/// <summary>
		/// Increases or decreases the contrast of a color.
		/// </summary>
		/// <param name="color">Color</param>
		/// <param name="contrast">Represent intensity of contrast change, range -255...255</param>
		/// <returns>Color</returns>
		public static Color Contrast(this Color color, float contrast)
		{
			// Standard contrast factor: 0 gives 1, and positive values stretch channels away from
			// mid-grey 128. The range given is -255 to 255; at 259 the denominator would be zero.
			float factor = (259 * (contrast + 255)) / (255 * (259 - contrast));
			float red = Mathf.Clamp(factor * (255f * color.r - 128f) + 128f, 0f, 255f);
			float green = Mathf.Clamp(factor * (255f * color.g - 128f) + 128f, 0f, 255f);
			float blue = Mathf.Clamp(factor * (255f * color.b - 128f) + 128f, 0f, 255f);
			return new Color(red / 255f, green / 255f, blue / 255f, 1);
		}
		/// <summary>
		/// Increases or decreases the brightness of a color.
		/// </summary>
		/// <param name="color">Color</param>
		/// <param name="brightness">Represent intensity of brightness change, range -255...255</param>
		/// <returns>Color</returns>
		public static Color Brightness(this Color color, float brightness)
		{
			// Brightness shifts each channel in 0–255 units; for example, -75 takes a channel of
			// 255 down to 180. Alpha is always reset to 1.
			float red = Mathf.Clamp((255f * color.r) + brightness, 0f, 255f);
			float green = Mathf.Clamp((255f * color.g) + brightness, 0f, 255f);
			float blue = Mathf.Clamp((255f * color.b) + brightness, 0f, 255f);
			return new Color(red / 255f, green / 255f, blue / 255f, 1);
		}
		/// <summary>
		/// Controls the gamma of a color.
		/// </summary>
		/// <param name="color">Color</param>
		/// <param name="gamma">Represent intensity of gamma change, range 0...5</param>
		/// <returns>Color</returns>
		public static Color Gamma(this Color color, float gamma)
		{
			// A gamma of 0 gives an infinite exponent.
			float gam = 1f / gamma;
			float r = Mathf.Pow(color.r, gam);
			float g = Mathf.Pow(color.g, gam);
			float b = Mathf.Pow(color.b, gam);
			return new Color(r, g, b, 1);
		}
	}
}
