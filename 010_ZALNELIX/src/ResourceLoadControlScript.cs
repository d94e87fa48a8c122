/*
 * Downloads each listed resource into the application's data folder and shows progress in a text
 * rect. OnSetupView builds the rect and starts Download, which handles the items one at a time,
 * skipping paths that leave the data folder or already exist. After the loop it raises the
 * element's event even if some downloads failed; with no item list, nothing starts and no event is
 * raised.
 */
using UnityEngine;
using Color = UnityEngine.Color;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using evvoLin.Platform.Entity;

public class ResourceLoadControlScript : ControlElementView<ResourceLoadControl>
{
    public override Vector3 MinimumSize {
        get {
            return new Vector3(50, 50, 1);
        }
    }

    private NineRect mText;
    
    protected override void OnSetupView(ResourceLoadControl bindingElement)
    {
        mText = NineUI.CreateRect(new IntSize(Mathf.RoundToInt(ActualSize.x),  Mathf.RoundToInt( ActualSize.y )), Skinner.DefaultSkin, gameObject);
        mText.Skin = Skinner.GetSkin("ZALNELIX_doctors_group_header");
        mText.TextColor = new Color(0.972549f, 0.85490197f, 0.21960784f);

        if (Element.ResourceItem != null) {
            StartCoroutine(Download());
        }
    }

    IEnumerator Download()
    {
        var items = Element.ResourceItem;
        var basePath = Path.GetFullPath(Application.dataPath);

        foreach (var item in items) {
            var url = item.Url;
            // item.File is appended without a separator, so it needs to begin with one;
            // GetFullPath resolves any ".." segments before the folder check.
            var localPath = Path.GetFullPath(Application.dataPath + item.File);

            if (!IsInsideFolder(localPath, basePath)) {
                Debug.LogError("Resource file path is outside the data folder: " + item.File);
                continue;
            }

            if (File.Exists(localPath)) {
                continue;
            }

            var download = new WWW(url);
            while (!download.isDone) {
                // Progress is cut down to a whole percent, so 0.456 shows as "45".
                mText.Text = ((int)(download.progress * 100)).ToString();
                yield return new WaitForSeconds(0.1f);
            }

            // One more short wait after the download is done before the result is read.
            yield return new WaitForSeconds(0.1f);

            if (download.error != null) {
                Debug.LogError(download.error);
            } else {
                Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                File.WriteAllBytes(localPath, download.bytes);
            }
        }

        if (Element.Event != null) {
            Raise(Element.Event);
        }
    }

    private static bool IsInsideFolder(string path, string folder)
    {
        // The trailing separator stops a sibling like "DataX" from matching the folder "Data";
        // case is ignored.
        string root = folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
}
