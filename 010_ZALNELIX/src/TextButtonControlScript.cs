/*
 * Shows a NineButton sized to the view. It is created once with the element's skin and resized on
 * later setups; a click raises the element's Event when that is not null. The caption is set on
 * the first Update.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

public class TextButtonControlScript : ControlElementView<TextButtonControl>
{
	private NineButton mButton;
	
	private bool mInitialize = false;
	
	        public override Vector3 MinimumSize
        {
            get
            {
                // Minimum size is 625 by 72, with a depth of 1.
                return new Vector3(625,72,1);
            }
        }

	protected override void OnSetupView(TextButtonControl bindingElement)
	{
		IntSize size = new IntSize(Mathf.RoundToInt(ActualSize.x), Mathf.RoundToInt(ActualSize.y));
		if (mButton == null)
		{
			mButton = NineUI.CreateButton(size, bindingElement.Skin, gameObject);
            mButton.Click += (b) =>
            {
                if(bindingElement.Event != null)
                Raise(bindingElement.Event);
            };
        }
        else
        {
			mButton.Size = size;
		}
		// One unit towards the camera, its top edge at the view's top.
		mButton.Position = Vector3.back + new Vector3(0,-ActualSize.y,0);
		
		// Yellow caption, left-aligned and vertically centred.
		mButton.TextColor = new Color(248f/0xff, 218f/0xff, 56f/0xff);
		mButton.TextVerticalAlignment = VerticalAlignment.Center;
		mButton.TextHorizontalAlignment = HorizontalAlignment.Left;
		mButton.TextSize = 10;
		}

    void Update()
    {
        if (!mInitialize)
        {
            // Caption is used as a format string with a newline as argument {0}, so each {0}
            // placeholder becomes a line break.
            mButton.SetWrappedText(string.Format(Element.Caption,"\n"));
            mInitialize = !mInitialize;
        }
   }

}
