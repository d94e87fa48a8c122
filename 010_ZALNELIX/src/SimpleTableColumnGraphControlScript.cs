/*
 * Renders a column graph once into a texture and shows it as a flat NineRect. OnSetupView feeds
 * the data to mGraphFront and calls RenderToTexture. That method detaches the object, moves it to
 * layer 30, renders it with a dedicated camera and light, copies the pixels into a Texture2D,
 * hides mRoot, and restores the layer and parent. A click on the NineRect's collider raises the
 * element's event, and ApplyCrop crops the NineRect, which exists only after OnSetupView.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using Math = System.Math;

public class SimpleTableColumnGraphControlScript : ControlElementView<SimpleTableColumnGraphControl>
{
    [SerializeField] private TableColumnGraphFront mGraphFront;
    [SerializeField] private Camera mCamera;
    [SerializeField] private Light mLight;

    [SerializeField] private GameObject mRoot;

    private NineRect mNineRect;
    protected override void OnSetupView(SimpleTableColumnGraphControl element)
    {
        mGraphFront.SetSimpleData(element);

        RenderToTexture();

        InputMaster.Instance.AddPointClickEventHandler(mNineRect.GetComponent<Collider>(), (col, args) => { Raise(element.Event); });
    }

    private void RenderToTexture()
    {
        var scenePlaceHolderScale = ((ElementView)SceneScript.Instance.PlaceHolder).ActualSize;
        // Oversampling factor: widths under 200 get 500 / width, so 100 gives 5; any other width
        // gets 2.
        float aspectCoef = ActualSize.x < 200f ? 500f/ActualSize.x : 2f;
        // Pixel size is the control's share of the placeholder mapped onto the screen, times the
        // factor. For example, 400 * 1920 / 1600 * 2 gives 960.
        int width = Mathf.RoundToInt(ActualSize.x*Screen.width/scenePlaceHolderScale.x*aspectCoef);
        int height = Mathf.RoundToInt(ActualSize.y*Screen.height/scenePlaceHolderScale.y*aspectCoef);

        mCamera.gameObject.SetActive(true);
        mLight.gameObject.SetActive(true);
        mLight.enabled = true;

        mCamera.aspect = 2.3f;

        var layer = gameObject.layer;
        var parent = gameObject.transform.parent;

        // Detaching and moving to layer 30, the only layer in the camera and light culling masks,
        // keeps the rest of the scene out of the capture.
        gameObject.transform.parent = null;
        gameObject.MoveToLayer(30);
        mCamera.cullingMask = 1 << 30;
        mLight.cullingMask = 1 << 30;

        var texture = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32);
        texture.antiAliasing = 8;
        mCamera.targetTexture = texture;
        mCamera.Render();

        // ReadPixels reads from the active RenderTexture, so it is set first and cleared after the
        // copy.
        RenderTexture.active = texture;
        var text = new Texture2D(width, height, TextureFormat.ARGB32, false);
        text.filterMode = FilterMode.Trilinear;
        text.anisoLevel = 16;
        text.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        text.Apply();
        RenderTexture.active = null;

        // The pixels now live in the Texture2D, so the render texture can be destroyed.
        Destroy(texture);

        // From here on only the captured image is shown, not the live graph under mRoot.
        mRoot.SetActive(false);

        mCamera.gameObject.SetActive(false);
        mLight.enabled = false;
        mLight.gameObject.SetActive(false);

        mNineRect = CreateNineRect(width, height, text, gameObject);

        mNineRect.transform.localPosition = new Vector3(0, ActualSize.y, ActualSize.z / 2);
        // Maps pixels to control units; 960 pixels over an ActualSize.x of 400 gives an x scale of
        // about 0.417.
        mNineRect.transform.localScale = new Vector3(ActualSize.x / width,
                                                    ActualSize.y / height, 1);
        
        // Restores the original layer and parent once the capture is done.
        gameObject.MoveToLayer(layer);
        gameObject.transform.parent = parent;
        gameObject.MoveToLayer(parent);
    }

    private NineRect CreateNineRect(int width, int height, Texture text, GameObject parent)
    {
        // A single Normal state that covers the whole texture, with zero borders in the skin
        // below.
        var dictionary = new Dictionary<SkinState, IntRect>
        {
            {SkinState.Normal, new IntRect(0, 0, width, height)}
        };
        var material = new Material(Shader.Find(Skinner.DefaultShader)) {mainTexture = text};
        var skin = new SkinDescriptor("simpleTable", new IntSize(width, height), 0, 0, 0, 0, dictionary, material);
        var rect = NineUI.CreateRect(new IntSize(width, height), skin, parent);

        return rect;
    }

    protected override void ApplyCrop(Bounds? bounds)
    {
        mNineRect.CropRect = mNineRect.gameObject.BoundsToRect(bounds);
    }
}
