/*
 * Handles the "createscreenshot" command by saving a PNG into a screenshots folder one level above
 * Application.dataPath, named with the local time, and then raising the element's event. Every
 * command, handled or not, is also passed on to the base class.
 */
using System;
using System.IO;
using evvoLin.Platform.Entity;
using UnityEngine;

public class ScreenshotControlScript : ControlElementView<ScreenshotControl>
{
    private const string mFolderName = "../screenshots";

    protected override void OnSetupView(ScreenshotControl bindingElement)
    {
        
    }

    public override void Command(Command command)
    {
        switch (command.Name)
        {
            case "createscreenshot":
                CaptureScreenshot();
                break;
        }

        base.Command(command);
    }

    private void CaptureScreenshot()
    {
        string folderPath = Path.Combine(Application.dataPath, mFolderName);

        // Creates the folder on first use.
        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }

        // Names go down to the second, so two captures in the same second target the same path.
        string fileName = string.Format("screenshot_{0}.png", DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        string filePath = Path.Combine(folderPath, fileName);


        Application.CaptureScreenshot(filePath);

        Raise(Element.Event);
    }
}
