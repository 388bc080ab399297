/*
 * Builds and drives the visible stack of table cards. Start spawns 68 hidden card objects under
 * KeyPoint[0] and places them on a ring computed by Paidui. Xipai reveals all the cards, and each
 * Fapai call hides the next card in order. Init resets the cards, the deal counter and their
 * positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class DeskPai : PaiAres{
	
	const int deskN = 68;
	const int deskpaiR = 1;
	
	public GameObject Preset;
	private int index;
	List<Pk> Allpai = new List<Pk> ();
	Dictionary<Vector3,Vector3> Paipos = new Dictionary<Vector3, Vector3> ();
	
	/// <summary>
	/// Transform of the next card that Fapai will hide.
	/// </summary>
	public Transform Tou{
		get{
			return Allpai[index].transform;
		}
	}
	
	void Start () {
		Paipos = Paidui (deskN,deskpaiR,new Vector3 (0, 0, 0));	//牌的位置是 KeyPoint[0] 下的本地坐标
		for (int i = 0; i < deskN; i++) {
			GameObject go = Instantiate(Preset) as GameObject;
			go.transform.parent = KeyPoint[0];
			go.transform.localScale = new Vector3 (1, 1, 1);
			go.transform.localRotation = Quaternion.identity;
			Pk pai = go.GetComponent<Pk>();
			pai.Visible = false;
			Allpai.Add(pai);
		}
		SetPos ();
	}
	
	/// <summary>
	/// Keys and Values enumerate in matching order, so card i gets its position and its rotation
	/// from the same entry.
	/// </summary>
	void SetPos(){
		int i = 0;
		foreach (Vector3 key in Paipos.Keys) {
			Allpai[i].transform.localPosition = key;
			i++;
		}
		i = 0;
		foreach (Vector3 value in Paipos.Values) {
			Allpai[i].transform.localRotation = Quaternion.Euler(value);
			i++;
		}
	}
	
	public Dictionary<Vector3,Vector3> Paidui(int n,int r,Vector3 yuandian){
		Dictionary<Vector3,Vector3> KeyValue = new Dictionary<Vector3,Vector3> ();
		
		// Integer division: with n = 68, 360 / 61 gives 5, so the cards step 5 degrees apart and
		// the last one sits at 335 degrees.
		float jiaodu = 360 / (n - 7);
		float jiaodu1 = 360 / (n - 7);
		
		float x_1 = yuandian.x;
		float y_1 = yuandian.y + r;
		
		Vector3 yuandian1 = new Vector3 (x_1, 0, y_1);
		Vector3 eulerAngles = new Vector3 (0, 90, 180);
		
		for (int i = 0; i < n; i++) {
			float x1 = Mathf.Sin (jiaodu * i * Mathf.PI / 180) * r;
			float y1 = Mathf.Cos (jiaodu * i * Mathf.PI / 180) * r;
			
			float x = yuandian.x + x1;
			float y = yuandian.y + y1;
			// Height rises 0.001 per card, so positions differ and the dictionary keys stay
			// unique. For i = 2 the card sits at about (0.17, 0.002, 0.98) and faces 100 degrees.
			Vector3 xx = new Vector3 (x, i * 0.001f, y);
			Vector3 eulerAngless = new Vector3 (0, i * jiaodu1 + 90, 0);
			KeyValue.Add (xx, eulerAngless);
		}
		return KeyValue;
	}
	
	public void Init(){
		foreach (Pk pai in Allpai) {
			pai.Init();
		}
		index = 0;
		SetPos ();
	}
	
	public void Xipai(float time){
		StartCoroutine (XipaiAnim(time));
	}
	
	IEnumerator XipaiAnim(float time){
		float gaptime = time/deskN;
		int leng = Allpai.Count;
		for(int i=0;i<leng;i++){
			Allpai[i].Visible = true;
		}
		yield return 2;
	}

	public void Fapai(){
		if (index<Allpai.Count) {
			Allpai [index++].Visible = false;
		}
	}
	
}
