// The desk: the hand's objects (GameRun with Handspai, DeskPai, Bipai ...), its UI scripts with their inspector fields,
// and the prefabs (cards with Pk, suggestion buttons with NoopPaizu) kept out of the running scene as Unity keeps prefabs.
using UnityEngine;

public static partial class Scene
{
    /// <summary>
    /// Builds GameRun with its pile, hand, message, effect and comparison components, then the
    /// NoopPaizu prefab and NoopChuPai, then each UI script on its own root object. Each script's
    /// inspector fields are filled with the children they refer to.
    /// </summary>
    static void DeskObjects()
    {
        GameObject run = new GameObject("GameRun");
        Transform r = run.transform;
        // Both card prefabs carry Pk. The face prefab goes to the hand's hanpaiPrefPai; the back
        // prefab goes to the hand's PrefPai and the pile's Preset.
        GameObject face = Prefab<Pk>("Pai"), back = Prefab<Pk>("PaiBack");
        DeskPai dp = run.AddComponent<DeskPai>();
        dp.Preset = back;
        // DeskPai gets a single key point, the child named pile.
        dp.KeyPoint = new[] { r.FindChild("pile") };
        Handspai hp = run.AddComponent<Handspai>();
        hp.hanpaiPrefPai = face;
        hp.PrefPai = back;
        // Kids with the default count looks up hand0 to hand3.
        hp.KeyPoint = Kids(r, "hand");
        run.AddComponent<GameRun>();
        run.AddComponent<GameMsg>();
        run.AddComponent<HandpaiFX>();
        Bipai bp = run.AddComponent<Bipai>();
        bp.KeyPoint = Kids(r, "show");
        bp.Chupaipos = Kids(r, "from");
        bp.Allplaypai = new PaiZu[4];
        // Each of lanes0 to lanes3 becomes a PaiZu whose paitran holds done0 to done2, one target
        // per pile.
        for (int i = 0; i < 4; i++)
        {
            bp.Allplaypai[i] = r.FindChild("lanes" + i).gameObject.AddComponent<PaiZu>();
            bp.Allplaypai[i].paitran = Kids(bp.Allplaypai[i].transform, "done", 3);
        }

        GameObject noop = Prefab<NoopPaizu>("Paizu");
        NoopPaizu np = noop.GetComponent<NoopPaizu>();
        // These fields point into the prefab itself, so each clone refers to its own back sprite,
        // pile labels and collider.
        np.back = noop.transform.FindChild("back").GetComponent<UISlicedSprite>();
        np.tdlabei = noop.transform.FindChild("td").GetComponent<UILabel>();
        np.zdlabei = noop.transform.FindChild("zd").GetComponent<UILabel>();
        np.wdlabei = noop.transform.FindChild("wd").GetComponent<UILabel>();
        np.coll = noop.GetComponent<Collider>();
        NoopChuPai nc = UI<NoopChuPai>("NoopChuPai");
        nc.Preafd = noop;
        nc.keypos = nc.transform.FindChild("keypos");

        UIMainOper mo = UI<UIMainOper>("MainOper");
        foreach (string b in new[] { "btnBegin", "btnReady", "btnLeave" })
            mo.transform.FindChild(b).FindChild("Label").GetComponent<UILabel>().text = b == "btnReady" ? "准备" : "";
        UI<UIFrmTips>("Tips", true);
        UI<UIUserInfo>("UserInfo");
        UIDaoJiShi djs = UI<UIDaoJiShi>("DaoJiShi", true);
        djs.zi = djs.transform.FindChild("zi").GetComponent<UILabel>();
        djs.zi_ani = djs.zi.GetComponent<Animation>();
        djs.back = djs.transform.FindChild("back").GetComponent<UISlicedSprite>();

        UIChuapai cp = UI<UIChuapai>("Chuapai");
        Transform lanes = cp.transform.FindChild("lanes");
        cp.keytran = new[] { lanes };
        // The six buttons are looked up by name in this order, under lanes rather than the Chuapai
        // root.
        cp.butt = Kids(lanes, "btnTd", "btnZd", "btnWd", "btnNoTd", "btnNoZd", "btnNoWd");

        UIbuttopt bo = UI<UIbuttopt>("Buttopt");
        // Nine buttons looked up in this fixed order; the array index follows the list.
        bo.butt = Kids(bo.transform, "YiD", "LiangD", "SanT", "SunZ", "TongH", "HuL", "SiT", "TongHS", "WuX");
        bo.back = bo.transform.FindChild("back");
        bo.tishi = bo.transform.FindChild("tishi");

        UIchupOk ok = UI<UIchupOk>("ChupOk");
        ok.Allok = Kids(ok.transform, "ok");
        UIbipai ub = UI<UIbipai>("Bipai");
        ub.Allplay = Kids(ub.transform, "type");
        ub.Allwin = Kids(ub.transform, "win");
        UIdaQiang dq = UI<UIdaQiang>("DaQiang");
        dq.quanleda = dq.transform.FindChild("quanleda");
        dq.defen = Kids(dq.transform, "defen");
        dq.fanpao = Kids(dq.transform, "fanpao");
        dq.miaozj = Kids(dq.transform, "miaozj");
        dq.dank = Kids(dq.transform, "dank");
        UI<UiSuanfen>("Suanfen", true);
        UI<UIfanjiandj>("Fanjiandj");
        UI<ZNkaig>("ZNkaig", true);
        GameState gs = UI<GameState>("GameState");
        // Five children, tishi0 to tishi4.
        gs.tran = Kids(gs.transform, "tishi", 5);
    }

    // panel: a window that shows and hides as a whole
    static T UI<T>(string name, bool panel = false) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        // With panel set, UIPanel is added before T, so T joins an object that already has its
        // panel.
        if (panel) go.AddComponent<UIPanel>();
        return go.AddComponent<T>();
    }

    // the children name0..n-1
    static Transform[] Kids(Transform t, string name, int n = 4)
    {
        // Example: Kids(t, "tishi", 5) builds the names tishi0 to tishi4 and returns their
        // transforms in that order.
        string[] names = new string[n];
        for (int i = 0; i < n; i++)
            names[i] = name + i;
        return Kids(t, names);
    }

    static Transform[] Kids(Transform t, params string[] names)
    {
        Transform[] k = new Transform[names.Length];
        for (int i = 0; i < k.Length; i++)
            k[i] = t.FindChild(names[i]);
        return k;
    }

    // a prefab: active itself, kept under an inactive root so that only its clones run
    static GameObject Prefab<T>(string name) where T : Component
    {
        // The shared root is made once and made inactive. Each call looks up the child called name
        // under it and adds T to that child.
        if (prefabs == null)
            (prefabs = new GameObject("Prefabs")).active = false;
        GameObject go = prefabs.transform.FindChild(name).gameObject;
        go.AddComponent<T>();
        return go;
    }
    static GameObject prefabs;
}
