/*
 * Animates a map column when new amounts arrive. Setting ColumnValues writes the amounts into the
 * column material, tints the projectile and explosion with the color of the first changed entry
 * and launches the projectile. It flies in an arc from a random point on a circle to the centre;
 * when it lands, the column grows and shrinks while the explosion scales up, then both effects
 * hide. Three timelines are built in Awake and advanced in Update. ColumnColors must be set before
 * ColumnValues, which reads it.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts.Animation;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using Random = UnityEngine.Random;

public class ScreenSaverMapColumnControlScript : MapItemBaseControl<ScreenSaverMapColumnControl>
{
    [SerializeField]
    private GameObject mRoot;
    [SerializeField]
    private GameObject mColumn;
    [SerializeField]
    private GameObject mColumnRoot;
    [SerializeField]
    private GameObject mProjectile;
    [SerializeField]
    private GameObject mExplosion;

    [SerializeField]
    private float mProjectileDistance = 1f;
    [SerializeField]
    private float mProjectileTime = 1f;
    [SerializeField]
    private float mTrailTime = 0.3f;
    [SerializeField]
    private float mColumnTime = 5f;
    [SerializeField]
    private float mExplosionTime = 1f;
    [SerializeField]
    private float mGravity = -0.1f;
    [SerializeField]
    private float mColumnMaxScale = 3f;

    private AnimatedFloat mProjectileTimeline;
    private AnimatedFloat mColumnTimeline;
    private AnimatedFloat mExplosionTimeline;
    
    private Vector3 mProjectileStart;
    private float mProjectileVerticalSpeed;
    
    private float mExplosionScale;

    private List<Color> mColumnColors;
    private List<float> mColumnValues;

    public List<Color> ColumnColors
    {
        set
        {
            // Each color goes to shader property "_Color" followed by its index, one per entry.
            value.ForEach((c, i) => mColumn.GetComponent<Renderer>().material.SetColor("_Color" + i, c));
            mColumnColors = value;
        }
    }

    public List<float> ColumnValues
    {
        set
        {
            value.ForEach((v, i) => mColumn.GetComponent<Renderer>().material.SetFloat("_Amount" + i, v));

            int index = 0;

            if (mColumnValues != null)
            {
                // Equal pairs map to -1 and changed ones to their index: old [1,2,3,4] and new
                // [1,5,3,4] give 1; with no change the default 0 is used.
                index = mColumnValues
                    .Zip(value, (v1, v2, i) => v1 == v2 ? -1 : i)
                    .FirstOrDefault(i => i != -1);
            }

            mProjectile.GetComponent<Renderer>().material.SetColor("_TintColor", mColumnColors[index]);
            mExplosion.GetComponent<ParticleSystem>().startColor = mColumnColors[index];

            CreateProjectile();

            mColumnValues = value;
        }
    }

    public override GameObject GetTargetGameObject()
    {
        return mRoot;
    }
    
    private void Initialize()
    {
        mProjectileTimeline = new AnimatedFloat(null, f =>
        {
            // x and z slide linearly to the centre while y follows a parabola under mGravity.
            mProjectile.transform.localPosition = new Vector3(Mathf.Lerp(mProjectileStart.x, 0f, f), mProjectileStart.y + mProjectileVerticalSpeed * f + mGravity * f * f / 2f, Mathf.Lerp(mProjectileStart.z, 0f, f));
        });
        mProjectileTimeline.TargetAnimationTime = mProjectileTime;
        mProjectile.GetComponent<TrailRenderer>().time = mTrailTime;
        // Landing starts the column and the explosion together.
        mProjectileTimeline.OnFinish = () =>
        {
            CreateColumn();
            CreateExplosion();
        };

        mColumnTimeline = new AnimatedFloat(null, f =>
        {
            // Height is 0 at f = 0 and f = 1 and reaches mColumnMaxScale at f = 0.5; the fifth
            // power keeps it near full for most of the run.
            float height = (1f - Mathf.Pow(Mathf.Abs(2f * f - 1f), 5f)) * mColumnMaxScale;
            // Radius squared times height stays constant, so the column gets thinner as it rises;
            // at height 0 the radius is infinite and the cap of 3 applies.
            float radius = Mathf.Sqrt(mColumnMaxScale * Mathf.PI / height) / 2f;
            radius = Mathf.Min(radius, 3f);
            mColumnRoot.transform.localScale = new Vector3(radius, height, radius);
        });
        mColumnTimeline.TargetAnimationTime = mColumnTime;
        mColumnTimeline.OnFinish = () => mColumnRoot.SetActive(false);

        mExplosionTimeline = new AnimatedFloat(null, f =>
        {
            mExplosion.transform.localScale = new Vector3(f, f, f);
        });
        mExplosionTimeline.TargetAnimationTime = mExplosionTime;
        mExplosionTimeline.OnFinish = () =>
        {
            mExplosion.SetActive(false);
            // The projectile stays active until the explosion ends, so its trail can fade out.
            mProjectile.SetActive(false);
        };
    }

    private void OnGUI()
    {
        // The Launch button runs the same path with fixed sample colors and values.
        if (GUILayout.Button("Launch"))
        {
            ColumnColors = new List<Color>() {Color.yellow, Color.green, Color.magenta, Color.red};
            ColumnValues = new List<float>() {1, 2, 3, 4};
        }
    }

    private void CreateColumn()
    {
        mColumnRoot.SetActive(true);
        mColumnTimeline.StartFromToAnimation(0f, 1f);
    }

    private void CreateProjectile()
    {
        mProjectile.SetActive(true);

        // The start is a random point at mProjectileDistance on the horizontal circle around the
        // column, so its y is 0.
        mProjectileStart = Quaternion.Euler(0f, Random.Range(0, 360), 0f) * new Vector3(mProjectileDistance, 0f, 0f);
        // Chosen so y returns to 0 at f = 1; with gravity -0.1 the speed is 0.05 and the arc peaks
        // at 0.0125 at f = 0.5.
        mProjectileVerticalSpeed = -mProjectileStart.y - mGravity / 2;

        mProjectileTimeline.StartFromToAnimation(0f, 1f);
    }

    private void CreateExplosion()
    {
        mExplosion.SetActive(true);
        mExplosionTimeline.StartFromToAnimation(0f, 1f);
    }

    protected override void OnSetupView(ScreenSaverMapColumnControl element)
    {
        // Registers with ScreenSaverBrainControlScript on setup.
        ScreenSaverBrainControlScript.Register(this);
    }

    private void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// The timelines are advanced only here, once per frame.
    /// </summary>
    private void Update()
    {
        mProjectileTimeline.Update();
        mColumnTimeline.Update();
        mExplosionTimeline.Update();
    }
}
