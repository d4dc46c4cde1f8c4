/*
 * Shows a server-picker popup with two tabs: a "current plus recommended" view and a per-bundle
 * list of servers grouped in tens, newest first. SetServerState must run after Awake; it fills the
 * shared status table, sizes the bundle scroll and selects the first tab. Each SoaScrollView
 * recycles a fixed set of ServerItem views and calls the matching Replace method with its
 * StandIndex, which maps item slots to data indices. Picking a server goes through SelectCheck,
 * which reports the number and State through onSelect and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.zalronix.p2;

public class Pop_ServerSelect : CWindowSound {
	/// <summary>
	/// Member order matches the server status codes: 0 Busy, 1 Free, 2 Recommand, 3 Check.
	/// </summary>
	public enum State {
		Busy,
		Free,
		Recommand,
		Check
	}

	/// <summary>
	/// Indexed directly by the status code, so it needs one sprite per State value.
	/// </summary>
	public Sprite[] spriteState;
	public Radio_Group bundleGroup;
	public GameObject recommandTab;
	public GameObject serverListTab;
	public SoaScrollView serverBundleScroll;
	public SoaScrollView currentScroll;
	public SoaScrollView recommandScroll;
	public SoaScrollView serverListScroll;
	public System.Action<int, State> onSelect;

	private ServerItem[] bundleItem;
	private ServerItem[] currentItem;
	private ServerItem[] recommandItem;
	private ServerItem[] serverListItem;
	/// <summary>
	/// Number of ten-server groups, e.g. 23 servers gives ceil(2.3) = 3.
	/// </summary>
	private int bundleCout;
	/// <summary>
	/// Bundle number counted from the oldest servers, starting at 1.
	/// </summary>
	private int selectbundle;

	private List<int> serverState = new List<int>();
	private List<int> currentServer = new List<int>();
	private List<int> recommandServer = new List<int>();
	
	public void Awake() {
		bundleGroup.SelectCall = OnBundleSelect;
		serverBundleScroll.Replace = ReplaceBundle;
		currentScroll.Replace = ReplaceCurrent;
		recommandScroll.Replace = ReplaceRecommand;
		serverListScroll.Replace = ReplaceServerList;
		// Pooled item views are collected once and hidden until SetServerState supplies data.
		bundleItem = serverBundleScroll.GetComponentsInChildren<ServerItem>();
		currentItem = currentScroll.GetComponentsInChildren<ServerItem>();
		recommandItem = recommandScroll.GetComponentsInChildren<ServerItem>();
		serverListItem = serverListScroll.GetComponentsInChildren<ServerItem>();
		for(int i=0; i<bundleItem.Length; i++) {
			bundleItem[i].SetActive(false);
		}
		for(int i=0; i<currentItem.Length; i++) {
			currentItem[i].SetActive(false);
		}
		for(int i=0; i<recommandItem.Length; i++) {
			recommandItem[i].SetActive(false);
		}
		for(int i=0; i<serverListItem.Length; i++) {
			serverListItem[i].SetActive(false);
		}
	}
	
	public void SetParent(Transform parent) {
		transform.SetParent(parent);
		transform.localPosition = Vector2.zero;
		transform.localScale = Vector3.one;
	}
	
	public void OnButtonUp(int btn) {
		if(btn == 0) {
			Close();
			// Server number -1 tells the listener that nothing was chosen.
			onSelect.Call(-1, State.Busy);
		}
	}
	
	public void SetServerState(OneMessage.ServerListResult serverList) {
		// Slot n-1 holds the status of server n; servers absent from the list stay 0 (Busy).
		for(int i=0; i<serverList.maxNumber; i++) {
		    serverState.Add(0);
		}
		currentServer = serverList.latest;
		for(int i=0; i<serverList.server.Count; i++) {
			if(serverList.server[i].status == 2) {
				recommandServer.Add(serverList.server[i].num);
			}
			serverState [ serverList.server[i].num - 1 ] = serverList.server[i].status;
		}
		// The highest-numbered server is shown as Free unless it is under maintenance.
		if(serverState[serverState.Count - 1] != 3) {
			serverState[serverState.Count - 1] = 1;
		}
		if(recommandServer.Count == 0) {
			// With no server of status 2, the newest server becomes the only recommendation.
			recommandServer.Add(serverState.Count);
		}
		bundleCout = Mathf.CeilToInt(serverState.Count / 10.0f);
		serverBundleScroll.SetMaxItemCount(bundleCout);
		bundleGroup.RadioButtonUp(0);
	}
	
	public void OnBundleSelect(int btn) {
		if(btn == 0) {
			recommandTab.SetActive(true);
			serverListTab.SetActive(false);
			ReplaceCurrent(currentScroll.StandIndex);
			ReplaceRecommand(recommandScroll.StandIndex);
		}
		else {
			recommandTab.SetActive(false);
			serverListTab.SetActive(true);
			// Converts the tab button and scroll offset into a bundle index counted from the
			// newest; e.g. with 3 bundles, btn 1 at StandIndex 1 gives b 0 and selectbundle 3.
			int b = btn - 1 + serverBundleScroll.StandIndex - 1;
			selectbundle = bundleCout - b;
			int maxbundle = 10;
			// Only a partial last bundle exceeds the count: 3*10 > 23 gives 23 % 10 = 3 servers,
			// shown in ceil(3/2) = 2 rows of two.
			if(selectbundle * 10 > serverState.Count) {
				maxbundle = serverState.Count % 10;
			}
			serverListScroll.SetMaxItemCount(Mathf.CeilToInt(maxbundle / 2.0f));
			ReplaceServerList(serverListScroll.StandIndex);
		}
	}
	
	public void OnCurrentSelct(int btn) {
		// Each scroll step moves two items, so slot btn at StandIndex 2 reads entry btn + 2.
		int a = btn + (currentScroll.StandIndex - 1) * 2;
		int serverNumber = currentServer[a];
		SelectCheck(serverNumber);
	}
	
	public void OnRecommandSelct(int btn) {
		int a = btn + (recommandScroll.StandIndex - 1) * 2;
		int serverNumber = recommandServer[a];
		SelectCheck(serverNumber);
	}
	
	public void OnServerListSelct(int btn) {
		int lastBundle = (selectbundle)*10;
		if(lastBundle > serverState.Count) {
			lastBundle = serverState.Count;
		}
		int b = btn + (serverListScroll.StandIndex - 1) * 2;
		// Mirrors ReplaceServerList: with 23 servers in bundle 3, slot 0 is server 23 and slot 2
		// is server 21.
		int serverNumber = lastBundle - b;
		SelectCheck(serverNumber);
	}
	
	private void SelectCheck(int serverNumber) {
		State state = (State)serverState[serverNumber-1];
		// A server under maintenance shows a toast and leaves the popup open.
		if(state == State.Check) {
			GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Toast, "점검 중입니다.", null);
		}
		else {
			onSelect.Call(serverNumber, state);
			Close();
		}
	}
	
	public void ReplaceBundle(int standIndex) {
		for(int i=0; i<bundleItem.Length; i++) {
			int index = i + standIndex - 1;
			if(index < 0 || index >= bundleCout) {
				bundleItem[i].SetActive(false);
			}
			else {
				bundleItem[i].SetActive(true);
				// Labels run newest first: with 3 bundles, index 0 reads "20 - 30" and index 2
				// reads "0 - 10".
				int end = (bundleCout - index)*10;
				int start = end - 10;
				bundleItem[i].SetName(string.Format("{0} - {1}", start, end));
			}
		}
	}
	
	public void ReplaceCurrent(int standIndex) {
		for(int i=0; i<currentItem.Length; i++) {
			int index = i + (standIndex - 1) * 2;
			if(index < 0 || index >= currentServer.Count) {
				currentItem[i].SetActive(false);
			}
			else {
				// Latest-server numbers beyond the known server count are hidden instead of
				// indexing past serverState.
				if(currentServer[index]-1 >= serverState.Count) {
					currentItem[i].SetActive(false);

				}
				else {
					currentItem[i].SetActive(true);
					currentItem[i].SetItem(spriteState[serverState[currentServer[index]-1]], currentServer[index].ToString());
				}

			}
		}
	}
	
	public void ReplaceRecommand(int standIndex) {
		for(int i=0; i<recommandItem.Length; i++) {
			int index = i + (standIndex - 1) * 2;
			if(index < 0 || index >= recommandServer.Count) {
				recommandItem[i].SetActive(false);
			}
			else {
				recommandItem[i].SetActive(true);
				recommandItem[i].SetItem(spriteState[serverState[recommandServer[index]-1]], recommandServer[index].ToString());
			}
		}
	}
	
	public void ReplaceServerList(int standIndex) {
		int lastBundle = (selectbundle)*10;
		int maxbundle = 10;
		if(lastBundle > serverState.Count) {
			lastBundle = serverState.Count;
			// Servers in the chosen bundle are listed from lastBundle downwards.
			maxbundle = serverState.Count % 10;
		}
		for(int i=0; i<serverListItem.Length; i++) {
			int index = i + (standIndex - 1) * 2;
			if(index < 0 || index >= maxbundle) {
				serverListItem[i].SetActive(false);
			}
			else {
				serverListItem[i].SetActive(true);
				int serverNumber = lastBundle - index;
				serverListItem[i].SetItem(spriteState[serverState[serverNumber-1]], serverNumber.ToString());
			}
		}
	}
	
	public void Close() {
		// Destroys the popup object; SelectCheck and OnButtonUp call this after choosing.
		Destroy(gameObject);
	}
}
