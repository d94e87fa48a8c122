using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Помошник в создании объекта копированием. Используется в UI/Patrick
/// </summary>
public class CloneHelper
 {
    #region Fields

    /// <summary>
    /// Шаблон
    /// </summary>
    private GameObject mSample;
    /// <summary>
    /// Список созданных объектов
    /// </summary>
    private List<GameObject> mItems;
    /// <summary>
    /// Текущий индекс
    /// </summary>
    private int mItemIndex;
    /// <summary>
    /// Заполнение списка текущих объектов
    /// </summary>
    private bool mInProgress;

    #endregion

    #region Constructor

    /// <summary>
    /// Конструктор в котором задается шаблон
    /// </summary>
    /// <param name="sample"></param>
    public CloneHelper(GameObject sample)
    {
        // The template stays in the scene; clones are parented next to it and reuse its transform
        // parent.
        this.mSample = sample;
        mItems = new List<GameObject>();
        mItemIndex = 0;
        mInProgress = false;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Нам нужен факт того, что в скрипт указали шаблон и можно делать Clone 
    /// </summary>
    public void Begin()
    {
        // Begin is only legal after End (or construction), so one fill pass can never start inside
        // another.
        if ((mItemIndex != 0) || (mInProgress == true))
        {
            throw new Exception("CloneHelper. Begin error");
        }

        mInProgress = true;
    }

    /// <summary>
    /// Тут мы берем из списка или создаем object Clone 
    /// </summary>
    /// <returns>Clone</returns>
    public GameObject GetNext()
    {
        if (!mInProgress)
        {
            throw new Exception("CloneHelper. GetNext error");
        }

        // Clones from the previous pass are reused in order before any new one is instantiated.
        if (mItemIndex < mItems.Count)
        {
            return mItems[mItemIndex++];
        }

        var result = (GameObject)UnityEngine.Object.Instantiate(mSample);
        result.SetActive(true);
        // Parent is the template's own parent, so the template must not be a root object or this
        // throws.
        result.SetParent(mSample.transform.parent.gameObject, true);
        mItems.Add(result);

        mItemIndex++;
        return result;
    }

    /// <summary>
    /// Когода мы сказали End то все лишнее отепачивается и удаляется 
    /// </summary>
    public void End()
    {
        if (!mInProgress)
        {
            throw new Exception("CloneHelper. End error");
        }

        // Clones beyond the count requested in this pass are destroyed from the end, leaving
        // exactly mItemIndex items.
        if (mItemIndex < mItems.Count)
        {
            for (var i = mItems.Count - 1; i >= mItemIndex; i--)
            {
                UnityEngine.Object.Destroy(mItems[i]);

                mItems.RemoveAt(i);
            }
        }
        // Resetting here makes the next Begin valid; skipping End leaves the helper locked.
        mInProgress = false;
        mItemIndex = 0;
    }

    /// <summary>
    /// Удаляем все созданные объекты
    /// </summary>
    public void DestroyAll()
    {
        // Refused mid-pass, since clones already handed out by GetNext would be destroyed under
        // the caller.
        if (mInProgress)
        {
            throw new Exception("CloneHelper. DestroyAll error");
        }

        foreach (var it in mItems)
        {
            UnityEngine.Object.Destroy(it);
        }
        mItems.Clear();
    }
    #endregion
}
