/*
 * Drives the shop detail view for one category at a time. Awake gathers widgets by exact name and
 * builds items as one array per entry of types. typeChange shows a category and its shuxing icon,
 * then calls itemChange. itemChange loads the chosen item from environment.getItem and decides
 * which of buy, equip or equipped to show. itemLeft and itemRight wrap around the list, and Buy
 * equips the item after a successful purchase.
 */
using UnityEngine;
using Privedex.Info;
using Privedex.Constant;
using System;

public class NGUIShopPage : MonoBehaviour
{
    //在商店页面显示的UI显示滑动列表
    public int num;
    public int type;

    public Transform[] types;

    /// <summary>
    /// items[type][n] holds the child of types[type] whose name ends in digit n+1, whatever its
    /// sibling order.
    /// </summary>
    public Transform[][] items;

    //显示属性的图标UI
    public GameObject[] shuxing;

    public GameObject buy;

    public GameObject equip;

    public GameObject equipped;

    public UILabel id;

    public UILabel cash;

    public UISprite v;

    private MyEnvironment environment;

    public NGUIItemSroll sc;

    private Items item;

    //货币UI图片
    public Transform zhifu;

    public GameObject cm;

    public UILabel information;


    //UI购买按钮，购买后返回是否达成购买条件
    public bool Buy()
    {
        // The item is passed by reference, and it is equipped only when BuyItem reports success.
        bool bought = environment.BuyItem(ref item);
        if (bought)
        {
            Equip();
        }
        return bought;
    }

    //UI装备按钮，装备后隐藏货币显示
    public void Equip()
    {
        // Hides the price display and shows only the equipped state, then tells the environment
        // which item of this type is in use.
        zhifu.gameObject.SetActiveRecursively(false);
        buy.active = false;
        equip.active = false;
        equipped.active = true;
        environment.EquipItem(type, num);
    }

    public void Information()
    {
        // Swaps visibility between cm and the information text: the text takes cm's old state, cm
        // takes the opposite, and the item rotation resets.
        information.gameObject.active = cm.active;
        cm.active = !cm.active;
        sc.change();
    }


    //UI显示材料滑动列表，查看选取的材料中心材料的属性进行显示改变
    public void itemChange(int a)
    {
        sc.change();
        // The index wraps by the item count, so with 4 items a value of 5 gives num 1.
        num = a % items[type].Length;

        // When getHigh is true, only the selected item's object stays active. Otherwise the item
        // objects are left as they are.
        if (environment.getHigh())
        {
            for (int i = 0; i < items[type].Length; i++)
            {
                if (i != a)
                {
                    items[type][i].gameObject.SetActiveRecursively(false);
                }
                else
                {
                    items[type][i].gameObject.SetActiveRecursively(true);
                }
            }
        }

        // getItem takes a one-based type and number, so item 0 of type 0 is requested as (1, 1).
        item = environment.getItem(type + 1, num + 1);
        id.text = item.name;
        cash.text = "" + item.item_coin;
        information.text = item.tips;

        // The bar width grows with property: 0.3 plus 0.12 per point. Property 3 gives 0.66 of the
        // width, with height fixed at 0.85.
        v.GetComponent<UIStretch>().relativeSize = new Vector2(0.3f + 0.12f * item.property,0.85f);
        // A have of 0 means the item is not owned, so only the buy button and the price show.
        if (item.have == 0)
        {
            buy.active = true;
            equip.active = false;
            equipped.active = false;
            zhifu.gameObject.SetActiveRecursively(true);
        }
        else
        {
            zhifu.gameObject.SetActiveRecursively(false);
            // A match between item.num and environment.Item[type] plus one shows the equipped
            // state. Otherwise the equip button is offered.
            if (item.num == environment.Item[type] + 1)
            {
                buy.active = false;
                equip.active = false;
                equipped.active = true;
            }
            else
            {
                buy.active = false;
                equip.active = true;
                equipped.active = false;
            }
        }
    }


    private void find(Transform t)
    {


        for (int i = 0; i < t.GetChildCount(); i++)
        {
            find(t.GetChild(i));
        }
        if (t.name.Equals("id"))
        {
            id = t.GetComponent<UILabel>();
        }
        if (t.name.Equals("buy"))
        {
            buy = t.gameObject;
        }
        if (t.name.Equals("equip"))
        {
            equip = t.gameObject;
        }
        if (t.name.Equals("equipped"))
        {
            equipped = t.gameObject;
        }
        if (t.name.Equals("cash"))
        {
            cash = t.GetComponent<UILabel>();
        }
        if (t.name.Equals("shuxing"))
        {
            v = t.GetComponent<UISprite>();
        }
        if (t.name.Equals("zhifu"))
        {
            zhifu = t;
        }
        if (t.name.Equals("information_text"))
        {
            information = t.GetComponent<UILabel>();

        }
    }


    //UI显示类型材料改变，改变其他材料的显示
    public void typeChange(int a)
    {
        // Deactivates every other category subtree and its shuxing icon, activates the chosen
        // category, and resets the selection to its first item.
        type = a % types.Length;
        for (int i = 0; i < types.Length; i++)
        {
            if (i != a)
            {
                types[i].gameObject.SetActiveRecursively(false);
                shuxing[i].active = false;
            }
            else
            {
                shuxing[i].active = true;
            }
        }

        types[a].gameObject.active = true;
        itemChange(0);

    }

    public void itemLeft()
    {
        // Stepping left from the first item wraps to the last; with 4 items, 0 becomes 3.
        int i = num - 1;
        if (i < 0)
        {
            i = items[type].Length - 1;
        }

        itemChange(i);
    }

    public void itemRight()
    {
        // Stepping right past the last item wraps back to 0.
        int i = num + 1;
        if (i > items[type].Length - 1)
        {
            i = 0;
        }

        itemChange(i);
    }
    void Awake()
    {
        find(transform);

        environment = MyEnvironment.GetInstance();
        // Opens on item Scene - 1, so scene 2 starts on item index 1.
        num = environment.Scene - 1;
        type = 0;

        {
            int i = 0;
            items = new Transform[types.Length][];
            foreach (Transform t in types)
            {
                items[i] = new Transform[t.GetChildCount()];
                for (int x = 0; x < t.GetChildCount(); x++)
                {
                    Transform tt = t.GetChild(x);
                    // The last character of each child's name is its one-based slot, so names need
                    // a final digit between 1 and the child count.
                    int k = int.Parse(tt.name.Substring(tt.name.Length - 1));
                    items[i][k - 1] = tt;

                }
                i++;
            }
        }
    }

    void OnEnable()
    {

        // num is saved first because typeChange calls itemChange(0), which resets num. The saved
        // value then restores the earlier selection.
        int l = num;
        typeChange(type);

        itemChange(l);




    }

}
