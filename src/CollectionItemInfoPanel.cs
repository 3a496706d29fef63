/*
 * Shows the details of one collection item. Assigning ItemSetting fills the name and description
 * labels from localization keys built on the item ID, the count label from the user's current
 * count of that item, and the sprite from the setting's sprite name. While the panel is shown, the
 * Android back button hides it.
 */
using SyreVik.Framework;
using UnityEngine;
using SyreVik.UI;
using Collection;
using SyreVik.Localization;
using Assets.Scripts.User;

public class CollectionItemInfoPanel: UIBasePanel
{
    public static string NAME = "CollectionItem/CollectionItemInfoPanel";

    public tk2dSprite InfoSprite;
    public Dynamic3DText InfoLabel;
    public Dynamic3DText CountLabel;
    public Dynamic3DText NameLabel;

    private ItemSetting m_ItemSetting;

    public ItemSetting ItemSetting
    {
        get
        {
            return m_ItemSetting;
        }

        set
        {
            // The setter reads the value's ID and SpriteName at once, so it must not be null. The
            // count is read once here and is not updated while the panel stays open.
            m_ItemSetting = value;
            InfoLabel.Text = WelviraLocalization.instance.Get("ItemInfo_" + m_ItemSetting.ID);
            NameLabel.Text = WelviraLocalization.instance.Get("ItemName_" + m_ItemSetting.ID);
            CountLabel.Text = GameManager.GetFramework<UserManager>().GetItemCount(m_ItemSetting.ID).ToString();
            InfoSprite.SetSprite(m_ItemSetting.SpriteName);
        }
    }

    void Start()
    {
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);

        AndroidBackButtonManager.Instance.AddListener(gameObject, () =>
        {
            OnClose();
        });
    }

    void OnClose()
    {
        Hide();
    }
}
