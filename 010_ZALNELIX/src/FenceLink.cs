/*
 * Represents one joint in a chain of fence links. Each link knows its left and right neighbours
 * and picks which model object to show from its own connection flag and whether a connected link
 * exists further along each side. It then fades those models in or out over time. The fade spreads
 * along the chain, because a link that finishes its fade calls PlayAnimation on both neighbours
 * with the same direction. UpdateModels must run after IsConnected and UseConnector are set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Класс скрепления
/// </summary>
public class FenceLink : MonoBehaviour
{
    /// <summary>
    /// Тип скрепления
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// None shows no model. Every other value minus one is an index into Objects or
        /// ConnectorObjects, so Straight is element 0 and Direct is element 4.
        /// </summary>
        None = 0,
        Straight,
        LeftCorner,
        RightCorner,
        Both,
        Direct,
    }

    /// <summary>
    /// Тип анимации скрепления
    /// </summary>
    public enum AnimType
    {
        LeftToRight = 0,
        RightToLeft,
        FromCenter,
    }

    public List<GameObject> Objects;
    public List<GameObject> ConnectorObjects;

    public FenceLink LeftLink;
    public FenceLink RightLink;

    public bool IsConnected;
    public bool UseConnector
    {
        get { return mUseConnector; }
        set { mUseConnector = value; }
    }

    public string Id;

    public float Duration;
    public float Multiplier;
    public AnimationCurve Curve;

    /// <summary>
    /// mConnectorType and mPrevType remember the model shown last, so UpdateModels can hide it
    /// before showing the new one.
    /// </summary>
    bool mUseConnector;
    Type mConnectorType;

    Type mPrevType;

    float mElapsedTime;

    bool mAnimForward;

    AnimType mAnimType;

    /// <summary>
    /// Set after a centred forward fade on a Both or Straight link, and it swallows the next
    /// backward request once.
    /// </summary>
    bool mPassOneAnim;

    /// <summary>
    /// The duration used in the current frame, possibly stretched by Multiplier.
    /// </summary>
    float mDuration;

    public bool IsAnimating
    {
        // True while the fade has any progress or a forward fade has been requested.
        // FenceLinkControl waits until every link reports false.
        get { return mElapsedTime != 0f || mAnimForward; }
    }

    public Type LinkType
    {
        get { return mPrevType; }
    }

    public AnimType AnimationType
    {
        get { return mAnimType; }
        set
        {
            // Writes shader parameters to each object's material as _Invert/_Offset: 0/0 for
            // left-to-right, 1/0 for right-to-left and 0/0.5 for a fade from the centre.
            switch (value)
            {
                case AnimType.LeftToRight:
                    Objects.ForEach(o =>
                        {
                            o.GetComponent<Renderer>().material.SetFloat("_Invert", 0f);
                            o.GetComponent<Renderer>().material.SetFloat("_Offset", 0f);
                        });
                    break;

                case AnimType.RightToLeft:
                    Objects.ForEach(o =>
                        {
                            o.GetComponent<Renderer>().material.SetFloat("_Invert", 1f);
                            o.GetComponent<Renderer>().material.SetFloat("_Offset", 0f);
                        });
                    break;

                case AnimType.FromCenter:
                    Objects.ForEach(o =>
                        {
                            o.GetComponent<Renderer>().material.SetFloat("_Invert", 0f);
                            o.GetComponent<Renderer>().material.SetFloat("_Offset", .5f);
                        });
                    break;
            }

            mAnimType = value;
        }
    }

    /// <summary>
    /// Проигрывание анимации
    /// </summary>
    /// <param name="forward"></param>
    public void PlayAnimation(bool forward)
    {
        // A single backward request is ignored after the flag is set, and the flag then clears.
        if (mPassOneAnim && !forward)
        {
            mPassOneAnim = false;
            return;
        }

        mAnimForward = forward;
    }

    /// <summary>
    /// Проверка состояния сцепления
    /// </summary>
    /// <param name="link"></param>
    /// <param name="rightSide"></param>
    /// <returns></returns>
    public bool FriendsConnection(FenceLink link, bool rightSide)
    {
        // Walks outward one neighbour at a time until it finds a connected or connector link or
        // reaches the chain's end. For example, with L0 connected and L1 not, a leftward search
        // from L2 fails at L1 and succeeds at L0.
        if (link == null)
        {
            return false;
        }

        if (link.IsConnected || link.UseConnector)
        {
            return true;
        }

        return FriendsConnection(rightSide ? link.RightLink : link.LeftLink, rightSide);
    }

    /// <summary>
    /// Обновление моделей
    /// </summary>
    public void UpdateModels()
    {
        bool leftCon = FriendsConnection(LeftLink, false);
        bool rightCon = FriendsConnection(RightLink, true);

        // A connected link with connection found on the left only becomes RightCorner. An
        // unconnected link with connection on both sides becomes Straight. An unconnected link
        // with connection on one side stays None.
        Type type = Type.None;
        if (leftCon && rightCon && IsConnected)
        {
            type = Type.Both;
        }
        else if (leftCon && rightCon && !IsConnected)
        {
            type = Type.Straight;
        }
        else if (leftCon && IsConnected)
        {
            type = Type.RightCorner;
        }
        else if (rightCon && IsConnected)
        {
            type = Type.LeftCorner;
        }
        else if (!leftCon && !rightCon && IsConnected)
        {
            type = Type.Direct;
            // A lone connected link always fades left to right, which overrides the type that
            // FenceLinkControl set.
            AnimationType = AnimType.LeftToRight;
        }

        // Hides the previously chosen model before showing the new one, so these calls leave at
        // most one of Objects active.
        if (mPrevType != Type.None)
        {
            Objects[(int)mPrevType - 1].SetActive(false);
        }
        if (type != Type.None)
        {
            Objects[(int)type - 1].SetActive(true);
        }
        mPrevType = type;

        // The connector defaults to Straight. It becomes a corner when the link itself shows no
        // model and only one side is connected, with the left side checked first.
        Type connectorType = mUseConnector ? Type.Straight : Type.None;

        if (mUseConnector && leftCon && mPrevType == Type.None)
        {
            connectorType = Type.RightCorner;
        }
        else if (mUseConnector && rightCon && mPrevType == Type.None)
        {
            connectorType = Type.LeftCorner;
        }

        if (mConnectorType != Type.None)
        {
            ConnectorObjects[(int)mConnectorType - 1].SetActive(false);
        }

        if (connectorType != Type.None)
        {
            ConnectorObjects[(int)connectorType - 1].SetActive(true);
        }

        mConnectorType = connectorType;
    }

    void Update()
    {
        // Reset every frame so that Multiplier is not compounded.
        mDuration = Duration;
        // By C# operator precedence this reads as (corner and forward and not centred) or
        // (backward and centred), so every backward centred fade is stretched as well.
        if ((mPrevType == Type.LeftCorner || mPrevType == Type.RightCorner) &&
            (mAnimForward && mAnimType != AnimType.FromCenter) ||
            !mAnimForward && mAnimType == AnimType.FromCenter)
        {
            mDuration *= Multiplier;
        }

        bool changed = false;
        if (mAnimForward && mElapsedTime != mDuration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, mDuration);
            changed = true;
        }
        else if (!mAnimForward && mElapsedTime != 0f)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0f);
            changed = true;
        }

        if (!changed)
        {
            return;
        }

        // Progress from 0 to 1. Only forward fades on corner links pass through Curve, and all
        // others stay linear.
        float value = mElapsedTime / mDuration;
        if (mPrevType == Type.LeftCorner || mPrevType == Type.RightCorner)
        {
            if (mAnimForward)
            {
                value = Curve.Evaluate(value);
            }
        }

        // All active mesh renderers under the link receive the same _Alpha.
        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer renderer1 in renderers)
        {
            renderer1.material.SetFloat("_Alpha", value);
        }

        // Reaching either end of the fade passes the same direction to both neighbours, so fades
        // ripple outward along the chain.
        if (mAnimForward && mElapsedTime == mDuration || !mAnimForward && mElapsedTime == 0f)
        {
            if (LeftLink != null)
            {
                LeftLink.PlayAnimation(mAnimForward);
            }

            if (RightLink != null)
            {
                RightLink.PlayAnimation(mAnimForward);
            }
        }

        // For a centred forward fade neither multiplier case applies, so mDuration equals Duration
        // here.
        if (mAnimForward && mAnimType == AnimType.FromCenter && mElapsedTime == Duration)
        {
            if (mPrevType == Type.Both || mPrevType == Type.Straight)
            {
                mPassOneAnim = true;
            }
        }
    }
}
