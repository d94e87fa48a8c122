/*
 * Blurs a camera's view in two stages. A capture step renders the camera once into a half-size
 * render texture, scales that into a fixed capture buffer and reads it back into a Texture2D
 * snapshot. Then every LateUpdate, the snapshot passes through three downsampling blur blits onto
 * a quad just inside the far plane. The capture repeats only after a fade-out completes or the
 * application's focus changes. SwitchBlur tweens a 0..1 value that sets the blur size and the
 * overlay blend.
 */
using UnityEngine;

/// <summary>
/// Fast blur.
/// Based on chapter 40 of GPU Gems 3 (http://http.developer.nvidia.com/GPUGems3/gpugems3_ch40.html)
/// The major bottleneck comes from Camera.targetTexture.Create, with causes a full synchronization
/// between CPU and GPU. The performance could be drastically improved if the back buffer was accessible
/// directly (not possible in Unity).
/// </summary>
public class FastBlur : MonoBehaviour {

	/// http://forum.unity3d.com/threads/240673-Update-Graphics.Blit-calls
	private Texture2D customGrabTexture = null;
	/// <summary>
	/// The render target holds the half-size camera render. A is the capture-sized copy that is
	/// read back into customGrabTexture. B, C and D form the blur chain, and D is what the quad
	/// shows.
	/// </summary>
	private RenderTexture customGrabRenderTarget = null;
	private RenderTexture customGrabRenderTextureA = null;
	private RenderTexture customGrabRenderTextureB = null;
	private RenderTexture customGrabRenderTextureC = null;
	private RenderTexture customGrabRenderTextureD = null;
	private Material modOverdrawMat = null;
	private Material cameraBlitMat = null;
	private Camera cam = null;
	private bool blurEnabled = false;
	private bool firstGrabTexture = false;
	private GameObject quad = null;
	private float blurBlend = 1f;

	public float blurMinSize = 0.0f;
	public float blurMaxSize = 2.67f;
	public float blurSize = 2.0f;
	public Shader cameraBlitShader = null;
	public Material overdrawMat;
	public int CaptureBufferWidth = 256;
	public int CaptureBufferHeight = 256;
	/// <summary>
	/// When set, B, C and D use the larger capture side for both dimensions, e.g. a 256x128 capture
	/// gives 128x128 and 64x64 instead of 128x64 and 64x32.
	/// </summary>
	public bool SquareLowerDownSampleBuffers = false;
	public float AnimationDuration = 0.5f;
	
	/// <summary>
	/// Stops every running tween on this object and re-enables the component when turning on. It
	/// then tweens 0 to 1 (ease in) or 1 to 0 (ease out) over AnimationDuration. iTween reaches
	/// updateBlur and updateBlurCompleted by name, and disabling waits for the fade-out to finish.
	/// </summary>
	public void SwitchBlur(bool enable) {
		iTween.Stop(this.gameObject);
		this.blurEnabled = enable;
		if (this.blurEnabled) {
			this.enabled = true;
		}
		iTween.ValueTo(this.gameObject, iTween.Hash("from", enable ? 0f : 1f, "to", enable ? 1f : 0f, "time", this.AnimationDuration,
		                                            "easetype", enable ? iTween.EaseType.easeInSine : iTween.EaseType.easeOutSine,
		                                            "oncomplete", "updateBlurCompleted", "onupdate", "updateBlur"));
	}
	
	void Start() {
		if (this.gameObject.GetComponent<Camera>() == null) {
			this.enabled = false;
		}
		
		// update properties
		cam = GetComponent<Camera>();

		cameraBlitMat = new Material(cameraBlitShader);
		int sizeA = 0;
		int sizeB = 0;
		if(SquareLowerDownSampleBuffers) {
			sizeA = Mathf.Max(CaptureBufferWidth, CaptureBufferHeight);
			sizeB = sizeA;
		}else {
			sizeA = CaptureBufferWidth;
			sizeB = CaptureBufferHeight;
		}
		customGrabRenderTarget = new RenderTexture((int)cam.pixelRect.width/2, (int)cam.pixelRect.height/2, 16, RenderTextureFormat.Default);//新たにレンダリングテクスチャを生成
		customGrabRenderTarget.wrapMode = TextureWrapMode.Clamp;
		customGrabRenderTarget.useMipMap = false;
		customGrabRenderTarget.filterMode = FilterMode.Bilinear;
		customGrabRenderTarget.Create();//リソースやってる
		
		customGrabRenderTextureA = new RenderTexture(CaptureBufferWidth, CaptureBufferHeight, 0, RenderTextureFormat.Default);//新たにレンダリングテクスチャを生成
		customGrabRenderTextureA.wrapMode = TextureWrapMode.Clamp;
		customGrabRenderTextureA.useMipMap = false;
		customGrabRenderTextureA.isPowerOfTwo = true;
		customGrabRenderTextureA.filterMode = FilterMode.Bilinear;
		customGrabRenderTextureA.Create();//リソースやってる
		
		customGrabTexture = new Texture2D(CaptureBufferWidth, CaptureBufferHeight, TextureFormat.ARGB32, false); //画面取り込み用テクスチャを生成
		customGrabTexture.wrapMode = TextureWrapMode.Clamp;
		
		customGrabRenderTextureB = new RenderTexture(sizeA/2, sizeB/2, 0, RenderTextureFormat.Default);//新たにレンダリングテクスチャを生成
		customGrabRenderTextureB.wrapMode = TextureWrapMode.Clamp;
		customGrabRenderTextureB.useMipMap = false;
		customGrabRenderTextureB.isPowerOfTwo = true;
		customGrabRenderTextureB.filterMode = FilterMode.Bilinear;
		customGrabRenderTextureB.Create();//リソースやってる
		
		customGrabRenderTextureC = new RenderTexture(sizeA/4, sizeB/4, 0, RenderTextureFormat.Default);//新たにレンダリングテクスチャを生成
		customGrabRenderTextureC.wrapMode = TextureWrapMode.Clamp;
		customGrabRenderTextureC.useMipMap = false;
		customGrabRenderTextureC.isPowerOfTwo = true;
		customGrabRenderTextureC.filterMode = FilterMode.Bilinear;
		customGrabRenderTextureC.Create();//リソースやってる
		
		customGrabRenderTextureD = new RenderTexture(sizeA/4, sizeB/4, 0, RenderTextureFormat.Default);//新たにレンダリングテクスチャを生成
		customGrabRenderTextureD.wrapMode = TextureWrapMode.Clamp;
		customGrabRenderTextureD.useMipMap = false;
		customGrabRenderTextureD.isPowerOfTwo = true;
		customGrabRenderTextureD.filterMode = FilterMode.Bilinear;
		customGrabRenderTextureD.Create();//リソースやってる
		
		// The shared overdrawMat is copied, so setting _MainTex and _Blend changes only this
		// instance.
		modOverdrawMat = Instantiate(overdrawMat) as Material;
		modOverdrawMat.SetTexture("_MainTex", customGrabRenderTextureD);
		
		GameObject q = GameObject.CreatePrimitive(PrimitiveType.Quad);
		q.SetParent(gameObject, true);
		// h and w are the view's half-extents at unit depth, and dividing by sqrt(1 + h² + w²)
		// puts the quad's corners at a straight-line distance of farClipPlane. For example, a
		// field of view of 60 and an aspect of 16/9 give h 0.577 and w 1.026. With a far plane of
		// 1000 the quad then sits about 647 away and is about 755 tall after the 1% margin.
		float h = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float w = h * cam.aspect;
		float distance = cam.farClipPlane / Mathf.Sqrt(1f + h * h + w * w) / transform.lossyScale.z;
		float quadHeight = h * 2f * distance * 1.01f;	// very ugly fix
		float quadWidth = quadHeight * cam.aspect;
		q.transform.localScale = new Vector3(quadWidth, quadHeight, 1f);
		q.transform.localPosition = new Vector3(0f, 0f, distance);
		q.GetComponent<Renderer>().sharedMaterial = modOverdrawMat;
		quad = q;
	}

	void OnDestroy() {
		Destroy(customGrabTexture);
		Destroy(customGrabRenderTarget);
		Destroy(customGrabRenderTextureA);
		Destroy(customGrabRenderTextureB);
		Destroy(customGrabRenderTextureC);
		Destroy(customGrabRenderTextureD);
		Destroy(cameraBlitMat);
		Destroy(modOverdrawMat);
		Destroy(quad);
	}
	
	void LateUpdate() {
		// Hides the quad so the overlay is not captured into its own source. It then renders once
		// into the half-size target with a full viewport rect. Finally it restores the rect and
		// resets aspect and projection, so the camera draws normally again.
		if (!firstGrabTexture) {
			SetActiveQuad(false);
			cam.targetTexture = customGrabRenderTarget;
			Rect rect = cam.rect;
			cam.rect = new Rect(0f, 0f, 1f, 1f);
			cam.Render();
			cam.rect = rect;
			cam.ResetAspect();
			cam.ResetProjectionMatrix();
			// Pass 1 scales the render into A. ReadPixels copies from the active texture, A, into
			// the CPU-side snapshot, which is reused by every later frame until firstGrabTexture
			// is cleared.
			Graphics.Blit(customGrabRenderTarget, customGrabRenderTextureA, cameraBlitMat, 1);
			RenderTexture.active = customGrabRenderTextureA;
			customGrabTexture.ReadPixels(new Rect(0, 0, CaptureBufferWidth, CaptureBufferHeight), 0, 0, false);
			customGrabTexture.Apply(false);
			cam.targetTexture = null;
			RenderTexture.active = null;
			firstGrabTexture = true;
		}
		// Also runs on the capture frame itself. Pass 0 is chained from the snapshot to B, then C,
		// then D, shrinking and blurring at each step. The quad is shown again once D is filled.
		if (firstGrabTexture) {
			cameraBlitMat.SetFloat("_BlurSize", blurSize);
			modOverdrawMat.SetFloat("_Blend", blurBlend);
			Graphics.Blit(customGrabTexture, customGrabRenderTextureB, cameraBlitMat, 0);
			Graphics.Blit(customGrabRenderTextureB, customGrabRenderTextureC, cameraBlitMat, 0);
			Graphics.Blit(customGrabRenderTextureC, customGrabRenderTextureD, cameraBlitMat, 0);
			if (!quad.activeSelf) {
				SetActiveQuad(true);
			}
		}
	}
	
	void OnPreRender() {
	}
	
	void OnPostRender() {
	}
	
	void OnGUI() {
	}
	
	/// <summary>
	/// Focus gained or lost both force a fresh snapshot on the next LateUpdate.
	/// </summary>
	void OnApplicationFocus (bool focusStatus) {
		firstGrabTexture = false;
	}

	/// <summary>
	/// Maps the tween value linearly, e.g. 0.5 with the defaults 0 and 2.67 gives blurSize 1.335
	/// and blend 0.5.
	/// </summary>
	private void updateBlur(float value) {
		this.blurSize = Mathf.Lerp(this.blurMinSize, this.blurMaxSize, value);
		this.blurBlend = value;
	}

	/// <summary>
	/// After a fade-in nothing changes. After a fade-out it disables the component, drops the
	/// snapshot so the next enable captures afresh, and hides the quad.
	/// </summary>
	private void updateBlurCompleted() {
		if (!this.blurEnabled) {
			this.enabled = false;
			this.firstGrabTexture = false;
			if (this.quad != null && this.quad.activeSelf) {
				SetActiveQuad(false);
			}
		}
	}
	
	/// <summary>
	/// On show, it recomputes the size and distance with the same formula as Start, so a changed
	/// field of view, aspect or far plane is picked up.
	/// </summary>
	private void SetActiveQuad(bool active) {
		if (active) {
			float h = Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = h * cam.aspect;
			float distance = cam.farClipPlane / Mathf.Sqrt(1f + h * h + w * w) / transform.lossyScale.z;
			float quadHeight = h * 2f * distance * 1.01f;	// very ugly fix
			float quadWidth = quadHeight * cam.aspect;
			quad.transform.localScale = new Vector3(quadWidth, quadHeight, 1f);
			quad.transform.localPosition = new Vector3(0f, 0f, distance);
		}
		quad.SetActive(active);
	}
}
