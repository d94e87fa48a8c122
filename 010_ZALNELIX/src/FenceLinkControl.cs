/*
 * Creates one FenceLink per plank, lines the links up along local Z and chains each one to its
 * neighbours. SetData does not apply new data at once. It stores the data and asks every link to
 * fade out, and Update applies it only after no link reports IsAnimating. Applying marks links
 * connected by plank ID, sets fade directions outward from the chosen index, turns on that link's
 * connector when the data is non-empty, rebuilds the models and starts a forward fade from that
 * link, which then spreads along the chain.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Контроллер скреплений
/// </summary>
public class FenceLinkControl : MonoBehaviour
{
    public FenceLink LinkPrefab;

    List<FenceLink> mLinks;
    /// <summary>
    /// Index of the link whose forward fade starts the chain.
    /// </summary>
    int mIndex;

    /// <summary>
    /// Pending data. A non-null value means an update is waiting for the animations to finish.
    /// </summary>
    List<FenceMeshFigureUnion> mNewFigureData;
    int mNewIndex;

    /// <summary>
    /// Инициализация
    /// </summary>
    /// <param name="data"></param>
    public void Init(List<evvoLin.Platform.Entity.FencePlank> data)
    {
        mLinks = new List<FenceLink>();
        int index = 0;
        foreach (evvoLin.Platform.Entity.FencePlank plank in data)
        {
            FenceLink link = (FenceLink)Instantiate(LinkPrefab);
            link.gameObject.SetParent(gameObject);
            link.name += index.ToString();
            link.Id = plank.ID;

            link.transform.localPosition = new Vector3(0f, 0f, index);

            mLinks.Add(link);
            ++index;
        }

        index = 0;

        for (; index < mLinks.Count; ++index)
        {
            // The chain's ends get null neighbours, which stops both FriendsConnection and the
            // fade ripple.
            mLinks[index].LeftLink = (index == 0) ? null : mLinks[index - 1];
            mLinks[index].RightLink = (index == mLinks.Count - 1) ? null : mLinks[index + 1]; 
        }
    }

    /// <summary>
    /// Устновка данных. data - данные о целостности досок забора, index - индекс анимируемого скрепления
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index"></param>
    public void SetData(List<FenceMeshFigureUnion> data, int index)
    {
        mNewFigureData = data;
        mNewIndex = index;
        PlayAnimation(false);
    }

    /// <summary>
    /// Применение данных
    /// </summary>
    void ApplyData()
    {
        if (mNewFigureData == null)
        {
            return;
        }

        foreach (FenceLink link1 in mLinks)
        {
            FenceLink link = link1;
            // A link is connected when any data entry carries its plank's ID.
            link.IsConnected = mNewFigureData.Any(f => f.PlankID == link.Id);
        }

        // Links left of the index fade right to left, links right of it fade left to right, and
        // the index itself fades from the centre. With index 2 of 5 links, links 0–1 get
        // RightToLeft and links 3–4 get LeftToRight.
        for (int i = 0; i < mLinks.Count; ++i)
        {
            if (i < mNewIndex)
            {
                mLinks[i].AnimationType = FenceLink.AnimType.RightToLeft;
            }
            else if (i > mNewIndex)
            {
                mLinks[i].AnimationType = FenceLink.AnimType.LeftToRight;
            }
            else
            {
                mLinks[i].AnimationType = FenceLink.AnimType.FromCenter;
            }

            mLinks[i].UseConnector = false;
        }

        // When the data is non-empty, mNewIndex must be a valid link index. Empty data leaves
        // every connector off.
        if (mNewFigureData.Count != 0)
        {
            mLinks[mNewIndex].UseConnector = true;
        }

        mLinks.ForEach(l =>
        {
            l.UpdateModels();
        });

        mIndex = mNewIndex;
        // Cleared before the new fade starts, so Update does not apply the same data again.
        mNewFigureData = null;

        PlayAnimation(true);
    }

    void Update()
    {
        // Waits until every link's fade has finished. A SetData call during the wait replaces the
        // pending data.
        bool can = !mLinks.Any(l => l.IsAnimating == true);
        if (can && mNewFigureData != null)
        {
            ApplyData();
        }
    }

    void PlayAnimation(bool forward)
    {
        if (forward)
        {
            // A forward call starts only the chosen link, and its neighbours follow when its fade
            // completes.
            mLinks[mIndex].PlayAnimation(true);
        }
        else
        {
            foreach (FenceLink link in mLinks)
            {
                link.PlayAnimation(false);
            }
        }
    }
}
