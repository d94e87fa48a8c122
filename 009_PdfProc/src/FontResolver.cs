// PDFsharp's core build finds no system fonts by itself on Linux/Mono. This resolver serves
// every family the code names ("Arial") from Liberation Sans, its metric-compatible face (Debian
// package fonts-liberation2).
using System.IO;
using PdfSharp.Fonts;

namespace PdfProc
{
	internal class FontResolver : IFontResolver
	{
		const string FontFolder = "/usr/share/fonts/truetype/liberation2";

		public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
		{
			var style = (bold ? "Bold" : "") + (italic ? "Italic" : "");
			return new FontResolverInfo("LiberationSans-" + (style == "" ? "Regular" : style));
		}

		public byte[] GetFont(string faceName)
		{
			return File.ReadAllBytes(Path.Combine(FontFolder, faceName + ".ttf"));
		}
	}
}
