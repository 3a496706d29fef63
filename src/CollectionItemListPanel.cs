/*
 * Shows the collection as a set of mesh-collider items, each active only when the user owns at
 * least one of the item whose ID equals its GameObject name. On a click, Update casts a ray along
 * world +z from the clicked world point. If the smallest-z hit is a listed collider, the hits are
 * ordered by sprite sorting order, and each mesh hit whose texture pixel is nearly opaque opens
 * the info panel for that item's setting. Start must run before Update, because Update needs the
 * camera that Start looks up.
 */
using SyreVik.Framework;
using UnityEngine;
using SyreVik.UI;
using System.Collections.Generic;
using Assets.Scripts.Scene;
using Collection;
using Assets.Scripts.User;

public class CollectionItemListPanel : UIBasePanel
{
    public static string NAME = "CollectionItem/CollectionItemListPanel";
    /// <summary>
    /// Set in Start from the parent hierarchy; Update uses it to turn screen positions into world
    /// points.
    /// </summary>
    private Camera UICamera;
    public List<MeshCollider> MeshColliderList = new List<MeshCollider>();

    void Start()
    {
        UICamera = UICommon.GetParentComponent<Camera>(transform);

        foreach (MeshCollider collider in MeshColliderList)
        {
            MeshFilter meshFilter = collider.GetComponent<MeshFilter>();
            if (meshFilter == null)
            {
                continue;
            }
            // Raycast texture coordinates are only reported for mesh colliders, so each collider
            // takes the mesh its filter renders and the click lookup later matches the visible
            // shape.
            collider.sharedMesh = meshFilter.mesh;
        }
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);

        AndroidBackButtonManager.Instance.AddListener(gameObject, () =>
        {
            OnClose();
        });

        foreach (MeshCollider collider in MeshColliderList)
        {
            // The collider's GameObject name is used as the item ID, both here and in the click
            // lookup.
            if (GameManager.GetFramework<UserManager>().GetItemCount(collider.name) > 0)
            {
                collider.gameObject.SetActive(true);
            }
            else
            {
                collider.gameObject.SetActive(false);
            }
        }
    }

    void OnClose()
    {
        Hide();
    }

    void Update()
    {
        // Only the frame in which the primary button goes down is handled.
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }

        Vector2 screenPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        // The Vector2 gives a screen z of 0, so the world point lies at the camera's own depth and
        // the ray starts there.
        Vector3 touchPos = UICamera.ScreenToWorldPoint(screenPos);
        RaycastHit[] hits = Physics.RaycastAll(new Ray(touchPos, new Vector3(0, 0, 1)));
        if (hits.Length == 0)
        {
            return;
        }

        if (!CheckInMeshColliderList(hits))
        {
            return;
        }

        List<RaycastHit> tHitList = new List<RaycastHit>();
        tHitList.AddRange(hits);
        // Hits without a tk2dSprite sort first, and the rest ascend by SortingOrder; for example,
        // orders 5 and 2 come out as 2, then 5.
        tHitList.Sort(delegate (RaycastHit inA, RaycastHit inB) {
            tk2dSprite tA = inA.collider.GetComponent<tk2dSprite>();
            tk2dSprite tB = inB.collider.GetComponent<tk2dSprite>();
            if (tA == null)
            {
                return tB == null ? 0 : -1;
            }
            if (tB == null)
            {
                return 1;
            }

            return tA.SortingOrder - tB.SortingOrder;
        });

        foreach (RaycastHit hit in tHitList)
        {
            // Hits on other collider types are skipped, since only mesh hits carry usable texture
            // coordinates.
            MeshCollider item = hit.collider as MeshCollider;
            if (item == null)
            {
                continue;
            }

            Renderer itemRender = hit.collider.GetComponent<Renderer>();
            if (itemRender == null)
            {
                continue;
            }

            Texture2D itemMainTexture = itemRender.material.mainTexture as Texture2D;
            if (itemMainTexture == null)
            {
                continue;
            }

            // UV is scaled to pixels and truncated; for example, uv (0.5, 0.25) on a 256x128
            // texture reads pixel (128, 32). GetPixel requires the texture to be readable.
            Vector2 itemPixelUv = hit.textureCoord;
            itemPixelUv.x *= itemMainTexture.width;
            itemPixelUv.y *= itemMainTexture.height;

            Color pixelColor = itemMainTexture.GetPixel((int)itemPixelUv.x, (int)itemPixelUv.y);
            // Clicks on transparent parts of an item fall through to the other hits. Every
            // qualifying hit calls ShowPanel and assigns its own setting, in sorted order.
            if (pixelColor.a > 0.9f)
            {
                ItemSetting tItemSetting = ItemSetting.GetItemSetting(item.name);
                if (tItemSetting == null)
                {
                    continue;
                }

                // The cast result is used without a null check, so the panel registered under NAME
                // must carry this component.
                CollectionItemInfoPanel tPanelInstance = GameManager.GetFramework<UIManager>().ShowPanel(CollectionItemInfoPanel.NAME, "AnchorCenter") as CollectionItemInfoPanel;

                tPanelInstance.ItemSetting = tItemSetting;
            }
        }
    }

    private bool CheckInMeshColliderList(RaycastHit[] inHits)
    {
        List<RaycastHit> tHitList = new List<RaycastHit>();
        tHitList.AddRange(inHits);

        tHitList.Sort(delegate (RaycastHit inA, RaycastHit inB) {
            // Hits are ordered by the z of the hit point, scaled by 100 before truncation; for
            // example, z 1.234 against 1.23 gives (int)0.4 = 0, so the two count as equal.
            return (int)((inA.point.z * 100) - (inB.point.z * 100));
        });

        foreach (MeshCollider t in MeshColliderList)
        {
            // Only the smallest-z hit is tested; the caller has already returned when there are no
            // hits.
            if (t == tHitList[0].collider)
            {
                return true;
            }
        }
        return false;
    }
}
