using System;
using System.Collections.Generic;
using UnityEngine;

namespace DaMap
{
    /// <summary>
    /// Keeps one ground quad per map tile that the camera sees at the map's current level, placed relative to the
    /// map centre like the markers. Tile pictures come from SceneScript's tile bundle (StreamingAssets/
    /// map_tiles.unity3d, assets named "zoom/x/y"); without the bundle the quads stay blank.
    /// </summary>
    public class TileManager
    {
        private readonly MapMaster mMap;
        private readonly Dictionary<TileCoord, GameObject> mTiles = new Dictionary<TileCoord, GameObject>();
        private static Mesh mQuad;
        private static Shader mShader;
        private static Shader mReflectiveShader;

        public TileManager(MapMaster map)
        {
            mMap = map;
        }

        static TileManager()
        {
            mShader = Resources.Load<Shader>("DaMap.Tile");
            mReflectiveShader = Resources.Load<Shader>("DaMap.TileReflective");
        }

        /// <summary>
        /// Tiles are drawn with the reflective shader while the map shows reflections.
        /// </summary>
        public void RefreshShaders()
        {
            foreach (GameObject tile in mTiles.Values)
            {
                tile.GetComponent<Renderer>().sharedMaterial.shader = CurrentShader;
            }
        }

        /// <summary>
        /// Adds the tiles under the camera's view of the ground (Intersections), drops the others, and moves and
        /// scales every tile for the current centre and zoom.
        /// </summary>
        public void Update()
        {
            Vector3[] corners = mMap.Intersections;
            if (corners == null || corners.Length == 0)
            {
                return;
            }

            int level = mMap.CurrentLevel;
            int count = 1 << level;
            double tileMeters = 2 * GeoHelper.HalfWorld / count;
            MercatorCoord center = mMap.CenterMercator;

            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (Vector3 corner in corners)
            {
                double x = center.X + mMap.UnitsToMeters(corner.x);
                double y = center.Y + mMap.UnitsToMeters(corner.z);
                minX = Math.Min(minX, x);
                maxX = Math.Max(maxX, x);
                minY = Math.Min(minY, y);
                maxY = Math.Max(maxY, y);
            }

            // Tile columns count from the west edge, rows from the north edge of the world.
            int x0 = TileIndex(minX + GeoHelper.HalfWorld, tileMeters, count);
            int x1 = TileIndex(maxX + GeoHelper.HalfWorld, tileMeters, count);
            int y0 = TileIndex(GeoHelper.HalfWorld - maxY, tileMeters, count);
            int y1 = TileIndex(GeoHelper.HalfWorld - minY, tileMeters, count);

            var needed = new HashSet<TileCoord>();
            for (int x = x0; x <= x1; x++)
            {
                for (int y = y0; y <= y1; y++)
                {
                    needed.Add(new TileCoord(x, y, level));
                }
            }

            foreach (TileCoord coord in new List<TileCoord>(mTiles.Keys))
            {
                if (!needed.Contains(coord))
                {
                    GameObject old = mTiles[coord];
                    UnityEngine.Object.Destroy(old.GetComponent<Renderer>().sharedMaterial);
                    UnityEngine.Object.Destroy(old);
                    mTiles.Remove(coord);
                }
            }

            float scale = mMap.MetersToUnits(tileMeters);
            foreach (TileCoord coord in needed)
            {
                GameObject tile;
                if (!mTiles.TryGetValue(coord, out tile))
                {
                    tile = CreateTile(coord);
                    mTiles.Add(coord, tile);
                }

                // The quad's origin is the tile's south-west corner.
                double west = coord.X * tileMeters - GeoHelper.HalfWorld;
                double south = GeoHelper.HalfWorld - (coord.Y + 1) * tileMeters;
                tile.transform.localPosition = new Vector3(mMap.MetersToUnits(west - center.X), 0f, mMap.MetersToUnits(south - center.Y));
                tile.transform.localScale = new Vector3(scale, 1f, scale);
            }
        }

        private Shader CurrentShader
        {
            get { return mMap.ShowReflections ? mReflectiveShader : mShader; }
        }

        private static int TileIndex(double metersFromEdge, double tileMeters, int count)
        {
            double index = Math.Floor(metersFromEdge / tileMeters);
            return index < 0 || double.IsNaN(index) ? 0 : index >= count ? count - 1 : (int)index;
        }

        private GameObject CreateTile(TileCoord coord)
        {
            var tile = new GameObject("t: " + coord, typeof(MeshFilter), typeof(MeshRenderer));
            tile.GetComponent<MeshFilter>().sharedMesh = Quad;

            var material = new Material(CurrentShader);
            AssetBundle bundle = SceneScript.Instance != null ? SceneScript.Instance.TileBundle : null;
            if (bundle != null)
            {
                material.mainTexture = bundle.LoadAsset<Texture2D>(string.Format("{0}/{1}/{2}", coord.Zoom, coord.X, coord.Y));
            }
            // The polygons' tint, rendered each frame by the map, is laid over the tiles.
            material.SetTexture("_TintTex", mMap.TintTexture);
            tile.GetComponent<MeshRenderer>().sharedMaterial = material;

            tile.SetParent(mMap.TilesRoot, true);
            return tile;
        }

        /// <summary>
        /// A unit square on the ground (y = 0) from (0, 0) to (1, 1), facing up, north (z) at the top of the picture.
        /// </summary>
        private static Mesh Quad
        {
            get
            {
                if (mQuad == null)
                {
                    mQuad = new Mesh
                    {
                        name = "DaMap Tile",
                        vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 1) },
                        uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) },
                        triangles = new[] { 0, 2, 3, 0, 3, 1 }
                    };
                    mQuad.RecalculateNormals();
                    mQuad.RecalculateBounds();
                }
                return mQuad;
            }
        }
    }
}
