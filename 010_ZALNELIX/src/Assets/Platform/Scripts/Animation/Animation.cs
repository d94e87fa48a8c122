using System;
using System.ComponentModel;
using UnityEngine;
using System.Linq;

namespace Assets.Platform.Scripts.Animation
{

/// <summary>
/// Animate single property
/// </summary>
class AnimatedRect : AnimatedProperty<Rect>
{
	/// <param name="propertyGetter">Method to get property value</param>
	/// <param name="propertySetter">Method to change property value</param>
	public AnimatedRect( Func<Rect> propertyGetter, Action<Rect> propertySetter ) : base( propertyGetter, propertySetter ) {}

	/// <summary>
	/// Calculate intermediate value of property
	/// </summary>
	/// <param name="value1">Starting value</param>
	/// <param name="value2">Ending value</param>
	/// <param name="time">Time, 0-1</param>
	protected override Rect InterpolateValue( Rect value1, Rect value2, float time )
	{
		return new Rect
			   (
			  Mathf.Lerp( value1.x, value2.x, time ) ,
			  Mathf.Lerp( value1.y, value2.y, time ) ,
			  Mathf.Lerp( value1.width, value2.width, time ) ,
			  Mathf.Lerp( value1.height, value2.height, time )
			);
	}
}

/// <summary>
/// Animate single property of String type. Can't use base class as Mathf.Lerp() does not work for strings 
/// </summary>
class AnimatedString : AnimatedProperty<string>
{
	/// <param name="propertyGetter">Method to get property value</param>
	/// <param name="propertySetter">Method to change property value</param>
	public AnimatedString( Func<string> propertyGetter, Action<string> propertySetter ) : base( propertyGetter, propertySetter ) {}

	/// <summary>
	/// Animation mode used
	/// </summary>
	public Mode CurrentMode { get; set; }

	/// <summary>
	/// String animation mode
	/// </summary>
	public enum Mode
	{
		/// <summary>
		/// When animation ends, there will be whole text 2 (first all characters of text1 diff are removed and then all characters of text2 diff are added.
		/// </summary>
		RemoveAdd,
		/// <summary>
		/// Animates difference of conetnt value by changing character only.
		/// When animation ends, there will be whole text 2, texts must be same length,
		/// for example:
		///   "1234567"
		///   "  ABCDE"
		///  text will be transformed during animation to like
		/// "12345  "
		/// "   ABC "
		/// "00  AB "
		/// "00  ABC"
		/// "  ABCDE"
		///  </summary>
		ChangeInPlace
	}

	/// <summary>
	/// Calculate intermediate value of property
	/// </summary>
	/// <param name="value1">Starting value</param>
	/// <param name="value2">Ending value</param>
	/// <param name="time">Time, 0-1</param>
	protected override string InterpolateValue( string value1, string value2, float time )
	{
		// Shared prefix is the leading run of characters equal at the same index in both strings;
		// only the parts after it are animated, so "abcX" to "abcYZ" animates "X" to "YZ".
		var sharedprefix = new string( value1.TakeWhile( ( c, i ) => value2.Length > i && value2[i] == c ).ToArray() );
		var diff1 = value1.Substring( sharedprefix.Length, value1.Length - sharedprefix.Length );
		var diff2 = value2.Substring( sharedprefix.Length, value2.Length - sharedprefix.Length );
		switch( CurrentMode )
		{
			case Mode.RemoveAdd:
				var number_of_changes = diff1.Length + diff2.Length;
				// Removal takes the first share of time: with diff1 "XY" and diff2 "ABC", five
				// changes in all, time 0.2 keeps one character of diff1, and time 0.4 or later
				// keeps none.
				var chars_to_remove = (int)Mathf.Clamp( diff1.Length - time * number_of_changes, 0, diff1.Length );
				// Additions start once diff1 is used up; with the same numbers, time 0.6 adds one
				// character and time 1 adds all three.
				var chars_to_add = (int)Mathf.Clamp( time * number_of_changes - diff1.Length, 0, diff2.Length );
				return sharedprefix + diff1.Substring( 0, chars_to_remove ) + diff2.Substring( 0, chars_to_add );
			case Mode.ChangeInPlace:
				// Both diffs are padded with spaces to the longer length, so they can be paired
				// character by character and a shorter text ends as trailing spaces.
				diff1 = diff1.PadRight( diff2.Length );
				diff2 = diff2.PadRight( diff1.Length );
				// Each character index i begins changing only when time times length passes i, so
				// characters flip left to right; Mathf.Lerp clamps its factor, so earlier ones
				// stay at the target.
				return sharedprefix + new string( diff1.Zip(
					diff2, ( c1, c2, i ) => (char)Mathf.Lerp( c1, c2, time * diff1.Length - i ) ).ToArray() );
			default:
				// Any mode value not listed above throws here instead of returning a partly built
				// string.
				throw new InvalidEnumArgumentException( "Unsupported mode", (int)CurrentMode, typeof( Mode ) );
		}
	}
}

/// <summary>
/// Animate single property of Vector3 type
/// </summary>
public class AnimatedVector3 : AnimatedProperty<Vector3>
{
	/// <param name="propertyGetter">Method to get property value</param>
	/// <param name="propertySetter">Method to change property value</param>
	public AnimatedVector3( Func<Vector3> propertyGetter, Action<Vector3> propertySetter ) : base( propertyGetter, propertySetter ) {}

	/// <summary>
	/// Calculate intermediate value of property
	/// </summary>
	/// <param name="value1">Starting value</param>
	/// <param name="value2">Ending value</param>
	/// <param name="time">Time, 0-1</param>
	protected override Vector3 InterpolateValue( Vector3 value1, Vector3 value2, float time )
	{
		return Vector3.Lerp( value1, value2, time );
	}
}





/// <summary>
/// Animation easing functions and helpers for iTween that are not defined by default
/// </summary>
public static class AnimationEasing
{
	public static System.Func<float,float> GetFunc( EasingType easingType )
	{
		switch ( easingType )
		{
		case EasingType.Linear: return f => f;

		case EasingType.SinIn: return f => 1 - Mathf.Cos( f * Mathf.PI * .5f );

		case EasingType.SinOut: return f => Mathf.Sin( f * Mathf.PI * .5f );

		case EasingType.SinInOut: return f => -.5f * ( Mathf.Cos( Mathf.PI * f ) - 1 );

		// Input is doubled so the first half of the curve uses 0 to 1 and the second half is
		// shifted; at f 0.5 both branches give 0.5.
		case EasingType.QuadInOut: return f => { f /= .5f; if ( f < 1 ) return .5f * f * f; f--; return -.5f * ( f * ( f - 2 ) - 1 ); };

		// Same halving as QuadInOut, with the second half shifted by two; f 0.5 gives 0.5 and f 1
		// gives 1.
		case EasingType.CubicInOut: return f => { f /= .5f; if ( f < 1 ) return .5f * f * f * f; f -= 2; return .5f * ( f * f * f + 2 ); };

		// Shifting f down by one makes the cube start steep and flatten, so 0 maps to 0 and 1 maps
		// to 1.
		case EasingType.CubicOut: return f => { f--; return f * f * f + 1; };

		// Easing types without a case fall back to linear rather than failing.
		default: return f => f;
		}
	}
}

}
