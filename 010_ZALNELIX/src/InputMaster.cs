using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class InputMaster
{
    #region Вспомогательные классы

    public class PointerDownArgs : EventArgs
    {
        public Vector3 HitPoint;
        public Vector3 ScreenPosition;
    }

    public class PointerUpArgs : EventArgs
    {
        public Vector3 HitPoint;
        public Vector3 ScreenPosition;
    }

    public class PointerClickArgs : EventArgs
    {
        public Vector3 HitPoint;
        public Vector3 ScreenPosition;
    }

    public class PointerDragArgs : EventArgs
    {
        public Vector3 HitPoint;
        public Vector3 ScreenPosition;
        public Vector3 HitPointDelta;
        public Vector3 ScreenPositionDelta;
    }

    public class DoublePointerDragArgs : EventArgs
    {
        public Vector3 HitPoint1;
        public Vector3 ScreenPosition1;
        public Vector3 HitPointDelta1;
        public Vector3 ScreenPositionDelta1;
        public Vector3 HitPoint2;
        public Vector3 ScreenPosition2;
        public Vector3 HitPointDelta2;
        public Vector3 ScreenPositionDelta2;
        public Vector3 AxialWorldScale;
        public float AbsWorldScale;
        public Vector3 AxialScreenScale;
        public float AbsScreenScale;
        public bool HasSecondColliderHit;
    }

    public class WheelScrollArgs : EventArgs
	{
		public Vector3 HitPoint;
		public Vector3 ScreenPosition;
		public float WheelDelta;
	}

	private float mClickUserAgonySize;
	private float mClickUserAgonyDuration;
	private bool mWaitForTouchClear;

	#endregion

	#region Делегаты


	private Vector3 mDownPosition;
	private Vector3 mCurHitPosition;
	private Vector3 mCurMousePosition;
	private Vector3 mCurHitSecondPosition;
	private Vector3 mCurMouseSecondPosition;
	private bool mHasSecondColliderHit;
	private float mCurPointerDownTime;

	/// <summary>
	/// Делегат обработки нажатия
	/// </summary>
	public delegate void PointDownEventHandler(Collider col, PointerDownArgs args);

	/// <summary>
	/// Делегат обработки отпускания
	/// </summary>
	public delegate void PointUpEventHandler(Collider col, PointerUpArgs args);

	/// <summary>
	/// Делегат клика
	/// </summary>
	public delegate void PointClickEventHandler(Collider col, PointerClickArgs args);

	/// <summary>
	/// Делегат драгов
	/// </summary>
	public delegate void PointDragEventHandler(Collider col, PointerDragArgs args);

	/// <summary>
	/// Делегат двойного драга
	/// </summary>
	public delegate void DoublePointDragEventHandler(Collider col, DoublePointerDragArgs args);

    /// <summary>
    /// Делегат колеса мыши
    /// </summary>
    public delegate void WheelScrollEventHandler(Collider col, WheelScrollArgs args);

    /// <summary>
	/// Делегат обработки нажатия на камеру
	/// </summary>
	public delegate void PointDownCameraEventHandler(Camera camera, PointerDownArgs args);

	/// <summary>
	/// Делегат обработки отпускания нажатия на камеру
	/// </summary>
	public delegate void PointUpCameraEventHandler(Camera camera, PointerUpArgs args);

	/// <summary>
	/// Делегат клика на камеру
	/// </summary>
	public delegate void PointClickCameraEventHandler(Camera camera, PointerClickArgs args);

	/// <summary>
	/// Делегат драгов на камеру
	/// </summary>
	public delegate void PointDragCameraEventHandler(Camera camera, PointerDragArgs args);

	/// <summary>
	/// Делегат двойного драга на камеру
	/// </summary>
	public delegate void DoublePointDragCameraEventHandler(Camera camera, DoublePointerDragArgs args);

	/// <summary>
	/// Делегат колеса мыши
	/// </summary>
	public delegate void WheelScrollCameraEventHandler(Camera camera, WheelScrollArgs args);

	#endregion

	private Collider mCurCollider;
	private Camera mCurCamera;
	private bool mPointerDown;
	private bool mPointerSecondDown;
	private readonly List<PointDownEventHandler> mPointDownNullHndl;
	private readonly List<PointUpEventHandler> mPointUpNullHndl;
	private readonly List<PointClickEventHandler> mPointClickEmptyColliderHndl;
	private readonly List<PointClickEventHandler> mPointClickNullHndl;
	private readonly List<PointDragEventHandler> mPointDragNullHndl;
	private readonly List<DoublePointDragEventHandler> mDoublePointDragNullHndl;
	private readonly List<WheelScrollEventHandler> mWheelScrollNullHndl;
	private readonly Dictionary<Collider, PointDownEventHandler> mPointDownHndl;
	private readonly Dictionary<Collider, PointUpEventHandler> mPointUpHndl;
	private readonly Dictionary<Collider, PointClickEventHandler> mPointClickHndl;
	private readonly Dictionary<Collider, PointDragEventHandler> mPointDragHndl;
	private readonly Dictionary<Collider, DoublePointDragEventHandler> mDoublePointDragHndl;
	private readonly Dictionary<Collider, WheelScrollEventHandler> mWheelScrollHndl;
	private readonly Dictionary<Camera, PointDownCameraEventHandler> mPointDownCameraHndl;
	private readonly Dictionary<Camera, PointUpCameraEventHandler> mPointUpCameraHndl;
	private readonly Dictionary<Camera, PointClickCameraEventHandler> mPointClickCameraHndl;
	private readonly Dictionary<Camera, PointDragCameraEventHandler> mPointDragCameraHndl;
	private readonly Dictionary<Camera, DoublePointDragCameraEventHandler> mDoublePointDragCameraHndl;
	private readonly Dictionary<Camera, WheelScrollCameraEventHandler> mWheelScrollCameraHndl;

	public static InputMaster Instance { get; private set; }

	public List<Camera> Cameras { get; private set; }

	#region Вспомогательные методы

	private class DepthComparer : IComparer<Camera>
	{
		public int Compare(Camera x, Camera y)
		{
			// Arguments are swapped to give descending depth order.
			return y.depth.CompareTo(x.depth);
		}
	}

	public void AddCamera(Camera camera)
	{
		if (!Cameras.Contains(camera))
			Cameras.Add(camera);
		// The list is re-sorted on every add so hit testing always walks from the highest depth
		// camera down.
		Cameras.Sort(mCameraComparer);
	}

	public void RemoveCamera(Camera camera)
	{
		Cameras.Remove(camera);
	}

	public Camera CurrentCamera
	{ get { return mCurCamera; } }

	private InputMaster()
	{
		mPointDownNullHndl = new List<PointDownEventHandler>();
		mPointUpNullHndl = new List<PointUpEventHandler>();
		mPointClickEmptyColliderHndl = new List<PointClickEventHandler>();
		mPointClickNullHndl = new List<PointClickEventHandler>();
		mPointDragNullHndl = new List<PointDragEventHandler>();
		mDoublePointDragNullHndl = new List<DoublePointDragEventHandler>();
		mWheelScrollNullHndl = new List<WheelScrollEventHandler>();
		mPointDownHndl = new Dictionary<Collider, PointDownEventHandler>();
		mPointUpHndl = new Dictionary<Collider, PointUpEventHandler>();
		mPointClickHndl = new Dictionary<Collider, PointClickEventHandler>();
		mPointDragHndl = new Dictionary<Collider, PointDragEventHandler>();
		mDoublePointDragHndl = new Dictionary<Collider, DoublePointDragEventHandler>();
		mWheelScrollHndl = new Dictionary<Collider, WheelScrollEventHandler>();
		mPointDownCameraHndl = new Dictionary<Camera, PointDownCameraEventHandler>();
		mPointUpCameraHndl = new Dictionary<Camera, PointUpCameraEventHandler>();
		mPointClickCameraHndl = new Dictionary<Camera, PointClickCameraEventHandler>();
		mPointDragCameraHndl = new Dictionary<Camera, PointDragCameraEventHandler>();
		mDoublePointDragCameraHndl = new Dictionary<Camera, DoublePointDragCameraEventHandler>();
		mWheelScrollCameraHndl = new Dictionary<Camera, WheelScrollCameraEventHandler>();
		Cameras = new List<Camera>();
		mCameraComparer = new DepthComparer();

		mPointerDown = false;
		mPointerSecondDown = false;
		InputEnabled = true;
		mWaitForTouchClear = false;
		mCurPointerDownTime = 0;
		Scale = 1.0f;
	}

	private bool mInputEnabled;

	public bool InputEnabled
	{
		get { return mInputEnabled; }
		set
		{
			// Turning input off ends any press in progress, so a held object gets a forced release
			// instead of waiting for a release that will never be delivered.
			if (mInputEnabled != value)
			{
				mInputEnabled = value;
				if (!mInputEnabled)
					ProceedAbandonInput();
			}
		}
	}

	public float ClickUserAgonySize
	{
		get { return mClickUserAgonySize; }
	}

	private Vector3 mOffset = UnityEngine.Vector3.zero;
	public float Scale { get; set; }

	public Vector2 Offset
	{
		get { return mOffset; }
		set
		{
			mOffset = value;
			// z is kept at 0 so that adding the offset never moves a position off the screen
			// plane.
			mOffset.z = 0;
		}
	}

	/// <summary>
	/// Инициализация службы
	/// </summary>
	public static void Initialize()
	{
		if (Instance == null)
			Instance = new InputMaster() { mClickUserAgonySize = (UnityEngine.Screen.width + UnityEngine.Screen.height) * 0.01f, mClickUserAgonyDuration = 0.5f };
        else
			throw new Exception("Повторная инициализация InputMaster'а");
	}

	#endregion

	#region Регистрация обработчиков

	/// <summary>
	/// Регистрация обработчиков на нажатие
	/// </summary>
	/// <param name="collider">Коллайдер, к которому привязывается обработчик. Если null, то обработчик обрабатывает все нажатия</param>
	/// <param name="hndl">Метод-обработчик</param>
	/// <remarks>Вероятно, что одновременно может быть зарегистрировано несколько обработчиков на conllider==null. В этом случае, они будут вызваны последовательно в порядке регистрации</remarks>
	public void AddPointDownEventHandler(Collider collider, PointDownEventHandler hndl)
	{
		if (collider != null)
		{
			if (mPointDownHndl.ContainsKey(collider))
				mPointDownHndl[collider] += hndl;
			else
				mPointDownHndl[collider] = hndl;
		}
		else
		{
			mPointDownNullHndl.Add(hndl);
		}
	}

	/// <summary>
	/// Удаление обработчика на нажатие, по коллайдеру
	/// </summary>
	public void RemovePointDownHandler(Collider collider)
	{
		if (collider != null)
		{
			if (mPointDownHndl.ContainsKey(collider))
				mPointDownHndl.Remove(collider);
		}
	}

	/// <summary>
	/// Удаление обработчика на нажатие, по методу
	/// </summary>
	public void RemovePointDownHandler(PointDownEventHandler hndl)
	{
		mPointDownNullHndl.Remove(hndl);
		// Matching compares the whole stored delegate, so a handler chained with others under one
		// collider is not found here; removing by collider drops the whole chain.
		foreach (var el in mPointDownHndl.Where(el => el.Value == hndl).ToList())
		{
			mPointDownHndl.Remove(el.Key);
		}
	}

	/// <summary>
	/// Регистрация обработчиков на отпускание
	/// </summary>
	/// <param name="collider">Коллайдер, к которому привязывается обработчик. Если null, то обработчик обрабатывает все нажатия</param>
	/// <param name="hndl">Метод-обработчик</param>
	/// <remarks>Вероятно, что одновременно может быть зарегистрировано несколько обработчиков на conllider==null. В этом случае, они будут вызваны последовательно в порядке регистрации</remarks>
	public void AddPointUpEventHandler(Collider collider, PointUpEventHandler hndl)
	{
		if (collider != null)
		{
			if (mPointUpHndl.ContainsKey(collider))
				mPointUpHndl[collider] += hndl;
			else
				mPointUpHndl[collider] = hndl;
		}
		else
		{
			mPointUpNullHndl.Add(hndl);
		}
	}

	/// <summary>
	/// Регистрация обработчиков на отпускание на пустом коллайдере
	/// </summary>
	/// <param name="hndl">Метод-обработчик</param>
	/// <remarks>Вероятно, что одновременно может быть зарегистрировано несколько обработчиков. В этом случае, они будут вызваны последовательно в порядке регистрации</remarks>
	public void AddPointClickEmptyColliderEventHandler(PointClickEventHandler hndl)
	{
		// Duplicates are refused here, unlike the null-collider lists of the other events, where
		// the same handler added twice runs twice.
		if (!mPointClickEmptyColliderHndl.Contains(hndl))
			mPointClickEmptyColliderHndl.Add(hndl);
	}

	/// <summary>
	/// Удаление обработчика на отпускание, по коллайдеру
	/// </summary>
	public void RemovePointUpHandler(Collider collider)
	{
		if (collider != null)
		{
			if (mPointUpHndl.ContainsKey(collider))
				mPointUpHndl.Remove(collider);
		}
	}

	/// <summary>
	/// Удаление обработчика на отпускание, по методу
	/// </summary>
	public void RemovePointUpHandler(PointUpEventHandler hndl)
	{
		mPointUpNullHndl.Remove(hndl);
		foreach (var el in mPointUpHndl.Where(el => el.Value == hndl).ToList())
		{
			mPointUpHndl.Remove(el.Key);
		}
	}

	/// <summary>
	/// Удаление обработчика на отпускание на пустом коллайдере
	/// </summary>
	public void RemovePointClickEmptyColliderEventHandler(PointClickEventHandler hndl)
	{
		mPointClickEmptyColliderHndl.Remove(hndl);
	}

	/// <summary>
	/// Регистрация обработчиков на клик
	/// </summary>
	/// <param name="collider">Коллайдер, к которому привязывается обработчик. Если null, то обработчик обрабатывает все клики</param>
	/// <param name="hndl">Метод-обработчик</param>
	/// <remarks>Вероятно, что одновременно может быть зарегистрировано несколько обработчиков на conllider==null. В этом случае, они будут вызваны последовательно в порядке регистрации</remarks>
	public void AddPointClickEventHandler(Collider collider, PointClickEventHandler hndl)
	{
		// Click handlers replace rather than chain, so a second registration for the same collider
		// drops the first.
		if (collider != null)
			mPointClickHndl[collider] = hndl;
		else
		{
			mPointClickNullHndl.Add(hndl);
		}
	}

	/// <summary>
	/// Удаление обработчика на клик, по коллайдеру
	/// </summary>
	public void RemovePointClickHandler(Collider collider)
	{
		if (collider != null)
		{
			if (mPointClickHndl.ContainsKey(collider))
				mPointClickHndl.Remove(collider);
		}
	}

	/// <summary>
	/// Удаление обработчика на клик, по методу
	/// </summary>
	public void RemovePointClickHandler(PointClickEventHandler hndl)
	{
		mPointClickNullHndl.Remove(hndl);
		foreach (var el in mPointClickHndl.Where(el => el.Value == hndl).ToList())
		{
			mPointClickHndl.Remove(el.Key);
		}
	}


	/// <summary>
	/// Регистрация обработчиков на драг
	/// </summary>
	/// <param name="collider">Коллайдер, к которому привязывается обработчик. Если null, то обработчик обрабатывает все драги</param>
	/// <param name="hndl">Метод-обработчик</param>
	/// <remarks>Вероятно, что одновременно может быть зарегистрировано несколько обработчиков на conllider==null. В этом случае, они будут вызваны последовательно в порядке регистрации</remarks>
	public void AddPointDragEventHandler(Collider collider, PointDragEventHandler hndl)
	{
		if (collider != null)
		{
			if (mPointDragHndl.ContainsKey(collider))
				mPointDragHndl[collider] += hndl;
			else
				mPointDragHndl[collider] = hndl;
		}
		else
		{
			mPointDragNullHndl.Add(hndl);
		}
	}

	/// <summary>
	/// Удаление обработчика на драг, по коллайдеру
	/// </summary>
	public void RemovePointDragHandler(Collider collider)
	{
		if (collider != null)
		{
			if (mPointDragHndl.ContainsKey(collider))
				mPointDragHndl.Remove(collider);
		}
	}

	/// <summary>
	/// Удаление обработчика на драг, по методу
	/// </summary>
	public void RemovePointDragHandler(PointDragEventHandler hndl)
	{
		mPointDragNullHndl.Remove(hndl);
		foreach (var el in mPointDragHndl.Where(el => el.Value == hndl).ToList())
		{
			mPointDragHndl.Remove(el.Key);
		}
	}


	/// <summary>
	/// Регистрация обработчиков на двойной драг
	/// </summary>
	/// <param name="collider">Коллайдер, к которому привязывается обработчик. Если null, то обработчик обрабатывает все драги</param>
	/// <param name="hndl">Метод-обработчик</param>
	/// <remarks>Вероятно, что одновременно может быть зарегистрировано несколько обработчиков на conllider==null. В этом случае, они будут вызваны последовательно в порядке регистрации</remarks>
	public void AddDoublePointDragEventHandler(Collider collider, DoublePointDragEventHandler hndl)
	{
		// Replaces any earlier handler for this collider rather than chaining.
		if (collider != null)
			mDoublePointDragHndl[collider] = hndl;
		else
		{
			mDoublePointDragNullHndl.Add(hndl);
		}
	}

	/// <summary>
	/// Удаление обработчика на двойной драг, по коллайдеру
	/// </summary>
	public void RemoveDoublePointDragHandler(Collider collider)
	{
		if (collider != null)
		{
			if (mDoublePointDragHndl.ContainsKey(collider))
				mDoublePointDragHndl.Remove(collider);
		}
	}

	/// <summary>
	/// Удаление обработчика на двойной драг, по методу
	/// </summary>
	public void RemoveDoublePointDragHandler(DoublePointDragEventHandler hndl)
	{
		mDoublePointDragNullHndl.Remove(hndl);
		foreach (var el in mDoublePointDragHndl.Where(el => el.Value == hndl).ToList())
		{
			mDoublePointDragHndl.Remove(el.Key);
		}
	}

	/// <summary>
	/// Регистрация обработчиков на колесо мыши
	/// </summary>
	/// <param name="collider">Коллайдер, к которому привязывается обработчик. Если null, то обработчик обрабатывает все прокрутки колеса</param>
	/// <param name="hndl">Метод-обработчик</param>
	/// <remarks>Вероятно, что одновременно может быть зарегистрировано несколько обработчиков на conllider==null. В этом случае, они будут вызваны последовательно в порядке регистрации</remarks>
	public void AddWheelScrollEventHandler(Collider collider, WheelScrollEventHandler hndl)
	{
		if (collider != null)
			mWheelScrollHndl[collider] = hndl;
		else
		{
			mWheelScrollNullHndl.Add(hndl);
		}
	}

	/// <summary>
	/// Удаление обработчика на колесо мыши, по коллайдеру
	/// </summary>
	public void RemoveWheelScrollEventHandler(Collider collider)
	{
		if (collider != null)
		{
			if (mWheelScrollHndl.ContainsKey(collider))
				mWheelScrollHndl.Remove(collider);
		}
	}

	/// <summary>
	/// Удаление обработчика на колесо мыши, по методу
	/// </summary>
	public void RemoveWheelScrollEventHandler(WheelScrollEventHandler hndl)
	{
		mWheelScrollNullHndl.Remove(hndl);
		foreach (var el in mWheelScrollHndl.Where(el => el.Value == hndl).ToList())
		{
			mWheelScrollHndl.Remove(el.Key);
		}
	}

	/// <summary>
	/// Регистрация обработчиков на нажатие на камеру
	/// </summary>
	/// <param name="camera">Камера, к которой привязывается обработчик</param>
	/// <param name="hndl">Метод-обработчик</param>
	public void AddPointDownCameraEventHandler(Camera camera, PointDownCameraEventHandler hndl)
	{
		if (camera != null)
		{
			// Each camera holds one handler per event; registering again replaces it.
			mPointDownCameraHndl[camera] = hndl;
		}
	}

	/// <summary>
	/// Удаление обработчика на нажатие, по камере
	/// </summary>
	public void RemovePointDownCameraHandler(Camera camera)
	{
		if (camera != null)
		{
			if (mPointDownCameraHndl.ContainsKey(camera))
				mPointDownCameraHndl.Remove(camera);
		}
	}

	/// <summary>
	/// Удаление обработчика на нажатие, по методу
	/// </summary>
	public void RemovePointDownHandler(PointDownCameraEventHandler hndl)
	{
		foreach (var el in mPointDownCameraHndl.Where(el => el.Value == hndl).ToList())
		{
			mPointDownCameraHndl.Remove(el.Key);
		}
	}

	/// <summary>
	/// Регистрация обработчиков на отпускание на камеру
	/// </summary>
	/// <param name="camera">Камера, к которой привязывается обработчик</param>
	/// <param name="hndl">Метод-обработчик</param>
	public void AddPointUpCameraEventHandler(Camera camera, PointUpCameraEventHandler hndl)
	{
		if (camera != null)
		{
			mPointUpCameraHndl[camera] = hndl;
		}
	}

	/// <summary>
	/// Удаление обработчика на отпускание, по камере
	/// </summary>
	public void RemovePointUpCameraHandler(Camera camera)
	{
		if (camera != null)
		{
			if (mPointUpCameraHndl.ContainsKey(camera))
				mPointUpCameraHndl.Remove(camera);
		}
	}

	/// <summary>
	/// Удаление обработчика на отпускание, по методу
	/// </summary>
	public void RemovePointUpHandler(PointUpCameraEventHandler hndl)
	{
		foreach (var el in mPointUpCameraHndl.Where(el => el.Value == hndl).ToList())
		{
			mPointUpCameraHndl.Remove(el.Key);
		}
	}

	/// <summary>
	/// Регистрация обработчиков на клик на камеру
	/// </summary>
	/// <param name="camera">Камера, к которой привязывается обработчик</param>
	/// <param name="hndl">Метод-обработчик</param>
	public void AddPointClickCameraEventHandler(Camera camera, PointClickCameraEventHandler hndl)
	{
		if (camera != null)
		{
			mPointClickCameraHndl[camera] = hndl;
		}
	}

	/// <summary>
	/// Удаление обработчика на клик, по камере
	/// </summary>
	public void RemovePointClickCameraHandler(Camera camera)
	{
		if (camera != null)
		{
			if (mPointClickCameraHndl.ContainsKey(camera))
				mPointClickCameraHndl.Remove(camera);
		}
	}

	/// <summary>
	/// Удаление обработчика на клик, по методу
	/// </summary>
	public void RemovePointClickHandler(PointClickCameraEventHandler hndl)
	{
		foreach (var el in mPointClickCameraHndl.Where(el => el.Value == hndl).ToList())
		{
			mPointClickCameraHndl.Remove(el.Key);
		}
	}


	/// <summary>
	/// Регистрация обработчиков на драг на камеру
	/// </summary>
	/// <param name="camera">Камера, к которой привязывается обработчик</param>
	/// <param name="hndl">Метод-обработчик</param>
	public void AddPointDragCameraEventHandler(Camera camera, PointDragCameraEventHandler hndl)
	{
		if (camera != null)
		{
			mPointDragCameraHndl[camera] = hndl;
		}
	}

	/// <summary>
	/// Удаление обработчика на драг, по камере
	/// </summary>
	public void RemovePointDragCameraHandler(Camera camera)
	{
		if (camera != null)
		{
			if (mPointDragCameraHndl.ContainsKey(camera))
				mPointDragCameraHndl.Remove(camera);
		}
	}

	/// <summary>
	/// Удаление обработчика на драг, по методу
	/// </summary>
	public void RemovePointDragHandler(PointDragCameraEventHandler hndl)
	{
		foreach (var el in mPointDragCameraHndl.Where(el => el.Value == hndl).ToList())
		{
			mPointDragCameraHndl.Remove(el.Key);
		}
	}


	/// <summary>
	/// Регистрация обработчиков на двойной драг на камеру
	/// </summary>
	/// <param name="camera">Камера, к которой привязывается обработчик</param>
	/// <param name="hndl">Метод-обработчик</param>
	public void AddDoublePointDragCameraEventHandler(Camera camera, DoublePointDragCameraEventHandler hndl)
	{
		if (camera != null)
			mDoublePointDragCameraHndl[camera] = hndl;
	}

	/// <summary>
	/// Удаление обработчика на двойной драг, по камере
	/// </summary>
	public void RemoveDoublePointDragCameraHandler(Camera camera)
	{
		if (camera != null)
		{
			if (mDoublePointDragCameraHndl.ContainsKey(camera))
				mDoublePointDragCameraHndl.Remove(camera);
		}
	}

	/// <summary>
	/// Удаление обработчика на двойной драг, по методу
	/// </summary>
	public void RemoveDoublePointDragHandler(DoublePointDragCameraEventHandler hndl)
	{
		foreach (var el in mDoublePointDragCameraHndl.Where(el => el.Value == hndl).ToList())
		{
			mDoublePointDragCameraHndl.Remove(el.Key);
		}
	}

	/// <summary>
	/// Регистрация обработчиков на колесо мыши на камеру
	/// </summary>
	/// <param name="camera">Камера, к которой привязывается обработчик</param>
	/// <param name="hndl">Метод-обработчик</param>
	public void AddWheelScrollCameraEventHandler(Camera camera, WheelScrollCameraEventHandler hndl)
	{
		if (camera != null)
			mWheelScrollCameraHndl[camera] = hndl;
	}

	/// <summary>
	/// Удаление обработчика на колесо мыши, по камере
	/// </summary>
	public void RemoveWheelScrollCameraEventHandler(Camera camera)
	{
		if (camera != null)
		{
			if (mWheelScrollCameraHndl.ContainsKey(camera))
				mWheelScrollCameraHndl.Remove(camera);
		}
	}

	/// <summary>
	/// Удаление обработчика на колесо мыши, по методу
	/// </summary>
	public void RemoveWheelScrollCameraEventHandler(WheelScrollCameraEventHandler hndl)
	{
		foreach (var el in mWheelScrollCameraHndl.Where(el => el.Value == hndl).ToList())
		{
			mWheelScrollCameraHndl.Remove(el.Key);
		}
	}

	#endregion

	/// <summary>
	/// Получение места нажатия на коллайдере
	/// </summary>
	/// <returns>Место нажатия</returns>
	public RaycastHit GetRaycastHitedInfo()
	{
		Camera camera;
		return GetRayHitInfo(out camera);
	}

	#region Выполнение событий

	private IComparer<Camera> mCameraComparer;

	private void ProceedPointerDown()
	{
		mPointerDown = true;
		mDownPosition = GetMousePosition();
		mCurMousePosition = Input.mousePosition;
		// The camera is stored even when nothing is hit, and is then null, which later silences
		// the camera events for this press.
		var hit = GetRayHitInfo(out mCurCamera);
		// The press timer restarts on every press and advances while the pointer is held.
		mCurPointerDownTime = 0;
		if (hit.collider != null)
		{
			mCurCollider = hit.collider;
			mCurHitPosition = hit.point;
			FirePointerDown(mCurCollider, new PointerDownArgs() { HitPoint = mCurHitPosition, ScreenPosition = GetInvTransformPosition(mCurMousePosition) });
		}
		else
			mCurCollider = null;

		// Camera handlers get a zero hit point on press, whether or not an object was hit.
		FirePointerDownCamera(mCurCamera, new PointerDownArgs() { HitPoint = Vector3.zero, ScreenPosition = GetInvTransformPosition(mCurMousePosition) });
	}

	private void ProceedPointerDrag()
	{
		// Press time accumulates while the pointer is held, so a still pointer still counts
		// toward the click duration.
		mCurPointerDownTime += Time.deltaTime;

		if (mCurCollider == null)
			return;

		var tf = GetInvTransformPosition(mCurMousePosition);
		// Compares the current position with the last stored raw mouse position after mapping it
		// into the same space; nothing fires while the pointer is still.
		if (GetMousePosition() != tf)
		{
			Camera camera;
			var hit = GetRayHitInfo(out camera);

			PointerDragArgs args;

			// If the pointer has slid off the grabbed object, the last hit point is reported with
			// zero world delta so handlers keep the object where it was.
			if (hit.collider != null && hit.collider == mCurCollider)
			{
				args = new PointerDragArgs()
				{
					HitPoint = hit.point,
					HitPointDelta = hit.point - mCurHitPosition,
					ScreenPosition = GetMousePosition(),
					ScreenPositionDelta = GetMousePosition() - GetInvTransformPosition(mCurMousePosition)
				};
				FirePointerDrag(mCurCollider, args);
				// The hit position advances only while the ray stays on the grabbed object, so
				// world deltas are measured from the last valid hit.
				mCurHitPosition = hit.point;
			}
			else
			{
				args = new PointerDragArgs()
				{
					HitPoint = mCurHitPosition,
					HitPointDelta = Vector3.zero,
					ScreenPosition = GetMousePosition(),
					ScreenPositionDelta = GetMousePosition() - GetInvTransformPosition(mCurMousePosition)
				};
				FirePointerDrag(mCurCollider, args);
			}

			// The camera gets drag events only when the grabbed collider has no dedicated drag
			// handler.
			if (mCurCollider == null || !mPointDragHndl.ContainsKey(mCurCollider))
				FirePointerDragCamera(mCurCamera, args);

			// The raw position is stored; it goes through GetInvTransformPosition on every
			// comparison.
			mCurMousePosition = Input.mousePosition;
		}
	}

	private void ProceedPointerUp()
	{
		mPointerDown = false;
		Camera camera;
		var hit = GetRayHitInfo(out camera);
		// With no object grabbed, only empty-area click handlers may fire; release and camera
		// events are skipped entirely.
		if (!mCurCollider)
		{
			if ((GetMousePosition() - mDownPosition).magnitude < mClickUserAgonySize && mCurPointerDownTime < mClickUserAgonyDuration)
			{
				FirePointerClickEmptyCollider(new PointerClickArgs() {HitPoint = hit.point, ScreenPosition = GetMousePosition() });
			}
			return;
		}
		var col = mCurCollider;

		// Camera release and click fire before the object events, and the camera click needs only
		// the distance and time limits, not that the release lands on the object.
		FirePointerUpCamera(mCurCamera, new PointerUpArgs { HitPoint = Vector3.zero, ScreenPosition = GetMousePosition() });

		if ((GetMousePosition() - mDownPosition).magnitude < mClickUserAgonySize && mCurPointerDownTime < mClickUserAgonyDuration)
		{
			FirePointerClickCamera(mCurCamera, new PointerClickArgs() {HitPoint = hit.point, ScreenPosition = GetMousePosition() });
		}

		// A release off the grabbed object fires a forced release with a null collider and no
		// click.
		if (hit.collider != null && hit.collider == col)
		{
			FirePointerUp(col, new PointerUpArgs { HitPoint = hit.point, ScreenPosition = GetMousePosition() }, false);
			if ((GetMousePosition() - mDownPosition).magnitude < mClickUserAgonySize && mCurPointerDownTime < mClickUserAgonyDuration)
			{
				FirePointerClick(col, new PointerClickArgs() {HitPoint = hit.point, ScreenPosition = GetMousePosition() });
			}
		}
		else
		{
			FirePointerUp(mCurCollider, new PointerUpArgs { HitPoint = Vector3.zero, ScreenPosition = GetMousePosition() }, true);
		}
	}

	private void ProceedSecondPointerDown()
	{
		// A second finger cancels the one-finger interaction with a forced release, but the press
		// is kept as down so the two-finger drag keeps the grabbed collider.
		if (mPointerDown && mCurCollider != null)
		{
			FirePointerUp(mCurCollider, new PointerUpArgs { HitPoint = Vector3.zero, ScreenPosition = GetMousePosition() }, true);
			mPointerDown = true;
		}
		mCurMousePosition = Input.GetTouch(0).position;
		mPointerSecondDown = true;
		var hit = GetSecondRayHit();
		// With no grabbed collider this compares null to the hit and counts as a second hit
		// whenever touch 1 misses.
		if (hit.collider == mCurCollider)
		{
			mHasSecondColliderHit = true;
			mCurMouseSecondPosition = Input.GetTouch(1).position;
			mCurHitSecondPosition = hit.point;
		}
		else
		{
			mHasSecondColliderHit = false;
			mCurMouseSecondPosition = Input.GetTouch(1).position;
		}
	}

	private void ProceedDoublePointerDrag()
	{
		if (mCurCollider == null)
			return;

		// Fires only when either finger moved since the last frame.
		if (GetMousePosition() != GetInvTransformPosition(mCurMousePosition) || GetTouchPosition(1) != GetInvTransformPosition(mCurMouseSecondPosition))
		{
			var arg = new DoublePointerDragArgs();

			Camera camera;
			// The first ray is cast from touch 0 rather than the mouse position.
			var hit = GetRayHitInfo(out camera, true);
			if (hit.collider != null && hit.collider == mCurCollider)
			{
				arg.HitPoint1 = hit.point;
				arg.HitPointDelta1 = hit.point - mCurHitPosition;
				arg.ScreenPosition1 = GetTouchPosition(0);
				arg.ScreenPositionDelta1 = GetTouchPosition(0) - GetInvTransformPosition(mCurMousePosition);
				mCurHitPosition = hit.point;
			}
			else
			{
				arg.HitPoint1 = mCurHitPosition;
				arg.HitPointDelta1 = Vector3.zero;
				arg.ScreenPosition1 = GetTouchPosition(0);
				arg.ScreenPositionDelta1 = GetTouchPosition(0) - GetInvTransformPosition(mCurMousePosition);
			}
			// Touch 0 is stored after its delta is computed and before the screen scale uses the
			// deltas, which are already in the args.
			mCurMousePosition = Input.GetTouch(0).position;

			arg.HasSecondColliderHit = mHasSecondColliderHit;

			if (mHasSecondColliderHit)
			{
				var hit2 = GetSecondRayHit();
				if (hit2.collider != null && hit2.collider == mCurCollider)
				{
					arg.HitPoint2 = hit2.point;
					arg.HitPointDelta2 = hit2.point - mCurHitSecondPosition;
					arg.ScreenPosition2 = GetTouchPosition(1);
					arg.ScreenPositionDelta2 = GetTouchPosition(1) - GetInvTransformPosition(mCurMouseSecondPosition);
					mCurHitSecondPosition = hit2.point;
					// World scale compares the finger span now with the span before this frame's
					// moves; fingers 2 units apart that become 3 give AbsWorldScale 1.5.
					var curV = arg.HitPoint2 - arg.HitPoint1;
					var prevV = arg.HitPoint2 - arg.HitPointDelta2 - arg.HitPoint1 + arg.HitPointDelta1;
					// Any axis where the previous span was zero divides by zero and yields
					// infinity or NaN for that axis.
					arg.AxialWorldScale = new Vector3(curV.x / prevV.x, curV.y / prevV.y, curV.z / prevV.z);
					arg.AbsWorldScale = curV.magnitude / prevV.magnitude;
				}
				else
				{
					// When the second finger leaves the object its last hit point is reused with
					// zero delta, and the world scale fields stay at zero.
					arg.HitPoint2 = mCurHitSecondPosition;
					arg.HitPointDelta2 = Vector3.zero;
					arg.ScreenPosition2 = GetTouchPosition(1);
					arg.ScreenPositionDelta2 = GetTouchPosition(1) - GetInvTransformPosition(mCurMouseSecondPosition);
				}
			}
			else
			{
				arg.HitPoint2 = Vector3.zero;
				arg.HitPointDelta2 = Vector3.zero;
				arg.ScreenPosition2 = GetTouchPosition(1);
				arg.ScreenPositionDelta2 = GetTouchPosition(1) - GetInvTransformPosition(mCurMouseSecondPosition);
			}

			{
				// Screen scale is always computed, even without a second hit; z is always 0 here,
				// so AxialScreenScale.z is NaN.
				var curV = arg.ScreenPosition2 - arg.ScreenPosition1;
				var prevV = arg.ScreenPosition2 - arg.ScreenPositionDelta2 - arg.ScreenPosition1 + arg.ScreenPositionDelta1;
				arg.AxialScreenScale = new Vector3(curV.x / prevV.x, curV.y / prevV.y, curV.z / prevV.z);
				arg.AbsScreenScale = curV.magnitude / prevV.magnitude;
			}


			mCurMouseSecondPosition = Input.GetTouch(1).position;

			FireDoublePointerDrag(mCurCollider, arg);
			FireDoublePointerDragCamera(mCurCamera, arg);
		}
	}

	private void ProceedSecondPointerUp()
	{
		// Both presses end without release events; mWaitForTouchClear blocks new input until every
		// finger and the button are up.
		mPointerDown = false;
		mPointerSecondDown = false;
		mWaitForTouchClear = true;
	}

	private void ProceedLostCamera()
	{
		mCurCamera = null;
		ProceedAbandonInput();
	}

	private void ProceedAbandonInput()
	{
		// A forced release fires only for a one-finger press on an object; a two-finger gesture
		// already sent its release when the second finger came down.
		if (mPointerDown && !mPointerSecondDown && mCurCollider != null)
		{
			FirePointerUp(mCurCollider, new PointerUpArgs { HitPoint = Vector3.zero, ScreenPosition = GetMousePosition() }, true);
		}
		mCurCollider = null;
		mPointerDown = false;
		mPointerSecondDown = false;
		mWaitForTouchClear = true;
	}

	private void ProceedMouseWheel()
    {
        Camera camera;
		var hit = GetRayHitInfo(out camera);
        // Wheel events need an object under the pointer; scrolling over empty space reaches
        // neither object nor camera handlers.
        if (hit.collider == null)
            return;
        var args = new WheelScrollArgs() { HitPoint = hit.point, ScreenPosition = GetInvTransformPosition(Input.mousePosition), WheelDelta = Input.GetAxis("Mouse ScrollWheel") };
		FireWheelScroll(hit.collider, args);
		if (camera != null)
			FireWheelScrollCamera(camera, args);
	}

	public void Update()
	{
		if (!InputEnabled)
			return;

		if (mCurCamera != null)
		{
			// A camera disabled or deactivated mid-press ends the press as if input were
			// abandoned.
			if (!mCurCamera.enabled || !mCurCamera.gameObject.activeInHierarchy)
			{
				ProceedLostCamera();
			}
		}

		if (mWaitForTouchClear)
		{
			if (Input.GetMouseButton(0) || Input.touchCount > 0)
				return;
		}
		// Cleared each frame once nothing is held, which arms fresh presses.
		mWaitForTouchClear = false;


		//Нажатие
		if (!mPointerDown && Input.GetMouseButton(0))
		{
			ProceedPointerDown();
		}
		else if (mPointerDown && Input.GetMouseButton(0))
		{
			// While two or more touches are down, one-finger drag is suspended in favour of the
			// two-finger drag below.
			if ( Input.touchCount < 2)
			{
				ProceedPointerDrag();
			}
		}

		//Второе нажатие
		if (Input.touchCount > 1 && !mPointerSecondDown)
		{
			ProceedSecondPointerDown();
		}
		else if (Input.touchCount > 1 && mPointerSecondDown)
		{
			ProceedDoublePointerDrag();
		}


		//Отпускание
		if (mPointerDown && !Input.GetMouseButton(0) && Input.touchCount < 2)
		{
			ProceedPointerUp();
		}

		if (Input.touchCount < 2 && mPointerSecondDown)
		{
			ProceedSecondPointerUp();
		}

		if (Input.GetAxis("Mouse ScrollWheel") != 0)
		{
			ProceedMouseWheel();
		}
	}


	private void FirePointerDown(Collider col, PointerDownArgs args)
	{
		if (mPointDownHndl.ContainsKey(col))
			mPointDownHndl[col](col, args);
		else
		{
			foreach (var hndl in mPointDownNullHndl)
				hndl(col, args);
		}
	}

	private void FirePointerUp(Collider col, PointerUpArgs args, bool forced)
	{
		if (mPointUpHndl.ContainsKey(col))
			mPointUpHndl[col](forced ? null : col, args);
		else
		{
			foreach (var hndl in mPointUpNullHndl)
				hndl(forced ? null : col, args);
		}
	}


	private void FirePointerClickEmptyCollider(PointerClickArgs args)
	{
		foreach (var hndl in mPointClickEmptyColliderHndl)
		{
			if (hndl != null)
				hndl(null, args);
		}
	}

	private void FirePointerClick(Collider col, PointerClickArgs args)
	{
		if (mPointClickHndl.ContainsKey(col))
		{
			mPointClickHndl[col](col, args);
			// The click sound plays only for objects with their own click handler, not for
			// catch-all handlers.
			SoundBlaster.Instance.PlayClick();
		}
		else
		{
			foreach (var hndl in mPointClickNullHndl)
				hndl(col, args);
		}
	}

	private void FirePointerDrag(Collider col, PointerDragArgs args)
	{
		if (mPointDragHndl.ContainsKey(col))
			mPointDragHndl[col](col, args);
		else
		{
			// A camera drag handler for the current camera takes precedence over catch-all drag
			// handlers.
			if (mPointDragCameraHndl.ContainsKey(mCurCamera))
				return;
			foreach (var hndl in mPointDragNullHndl)
				hndl(col, args);
		}
	}

	private void FireDoublePointerDrag(Collider col, DoublePointerDragArgs args)
	{
		if (mDoublePointDragHndl.ContainsKey(col))
			mDoublePointDragHndl[col](col, args);
		else
		{
			if (mDoublePointDragCameraHndl.ContainsKey(mCurCamera))
				return;
			foreach (var hndl in mDoublePointDragNullHndl)
				hndl(col, args);
		}
	}

	private void FireWheelScroll(Collider col, WheelScrollArgs args)
	{
		if (mWheelScrollHndl.ContainsKey(col))
			mWheelScrollHndl[col](col, args);
		else
		{
			foreach (var hndl in mWheelScrollNullHndl)
				hndl(col, args);
		}
	}



	private void FirePointerDownCamera(Camera cam, PointerDownArgs args)
	{
		// Only press events guard against a null camera here; the other camera events rely on the
		// callers.
		if (cam == null)
			return;

		if (mPointDownCameraHndl.ContainsKey(cam))
			mPointDownCameraHndl[cam](cam, args);
	}

	private void FirePointerUpCamera(Camera cam, PointerUpArgs args)
	{
		if (mPointUpCameraHndl.ContainsKey(cam))
			mPointUpCameraHndl[cam](cam, args);
	}

	private void FirePointerClickCamera(Camera cam, PointerClickArgs args)
	{
		if (mPointClickCameraHndl.ContainsKey(cam))
			mPointClickCameraHndl[cam](cam, args);
	}

	private void FirePointerDragCamera(Camera cam, PointerDragArgs args)
	{
		if (mPointDragCameraHndl.ContainsKey(cam))
			mPointDragCameraHndl[cam](cam, args);
	}

	private void FireDoublePointerDragCamera(Camera cam, DoublePointerDragArgs args)
	{
		if (mDoublePointDragCameraHndl.ContainsKey(cam))
			mDoublePointDragCameraHndl[cam](cam, args);
	}

    private void FireWheelScrollCamera(Camera cam, WheelScrollArgs args)
    {
        if (mWheelScrollCameraHndl.ContainsKey(cam))
            mWheelScrollCameraHndl[cam](cam, args);
    }

	#endregion

	#region Техническое

	private RaycastHit GetRayHitInfo(out Camera camera, bool useTouchInsteadMouse = false)
	{
		RaycastHit hit;
				hit = new RaycastHit();
		camera = null;
		// Cameras are kept sorted by descending depth, so the first enabled camera whose pixel
		// rect holds the pointer and whose ray hits something wins; a camera that misses lets
		// lower-depth cameras try.
		for (int i = 0, iend = Cameras.Count; i < iend; i++)
		{
			var cam = Cameras[i];
			if (cam.enabled && cam.gameObject.activeInHierarchy)
			{
				// The containment test always uses the mouse position, even when the ray itself is
				// cast from touch 0.
				if (cam.pixelRect.Contains(GetMousePosition()))
				{
					Ray ray;
					if (useTouchInsteadMouse) ray = cam.ScreenPointToRay(GetTouchPosition(0));
					else ray = cam.ScreenPointToRay(GetMousePosition());
					// Layers 2 and 4 are always dropped from the camera's culling mask, so
					// colliders on them never receive pointer events even when the camera renders
					// them.
					int mask = (cam.cullingMask & ~(1 << 4)) & ~(1 << 2);

					if (Physics.Raycast(ray, out hit, cam.farClipPlane, mask))
					{
						camera = cam;
						break;
					}
				}
			}
		}
		// When nothing is hit, this returns a default RaycastHit with a null collider and camera
		// stays null; callers must check hit.collider before using hit.point.
		return hit;
	}

	private RaycastHit GetSecondRayHit()
	{
		RaycastHit hit;
		hit = new RaycastHit();
		if (mCurCamera != null && mCurCollider != null)
		{
			// The second touch is tested only against the collider grabbed on the first press,
			// through the camera that took that press, not against the whole scene.
			mCurCollider.Raycast(mCurCamera.ScreenPointToRay(GetTouchPosition(1)),out hit, mCurCamera.farClipPlane);
		}
		return hit;
	}

	/// <summary>
	/// Maps raw screen coordinates into the scaled and offset space used by GetMousePosition; with
	/// Scale 2 and Offset (10,0), raw (100,50) gives (60,25). Scale must not be zero.
	/// </summary>
	public Vector3 GetInvTransformPosition(Vector3 position)
	{
		return position / Scale + mOffset;
	}

	/// <summary>
	/// Inverse of GetInvTransformPosition: (60,25) with Scale 2 and Offset (10,0) goes back to
	/// (100,50).
	/// </summary>
	public Vector3 GetTransformPosition(Vector3 position)
	{
		return (position - mOffset) * Scale;
	}

	public Vector3 GetMousePosition()
	{
		return Input.mousePosition / Scale + mOffset;
	}

	public Vector3 GetTouchPosition(int index)
	{
		var pos = Input.GetTouch(index).position;
		// Touch positions are 2D, so z is forced to 0 before the same scale and offset are applied
		// as for the mouse.
		return new Vector3(pos.x, pos.y, 0) / Scale + mOffset;
	}

	#endregion
}
