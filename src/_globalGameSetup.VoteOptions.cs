/*
 * Builds the secondary-weapon vote list, sends it to the other peers, and declares small holder
 * classes for votes. MATCH_getNewSecWeapVotePool resets every slot's vote count, keeps the current
 * secondary weapon in slot 0, and fills the other slots with weapons drawn from
 * voteList_playerWeaponsPool. It then sends the comma-joined list by RPC. Each cs_ class pairs a
 * weapon, mode or map number with its vote count.
 */
using UnityEngine;

//////////////////////////
// Core game controller
// handles the games current setting
// e.g. map name, map weapns, player weapons, player abilities
// .. also handles vote making and result processing
/////////////////////////

public partial class _globalGameSetup : MonoBehaviour {

	public enum ServerList_listCategories {net, lan, favs};

	private class CS_menuListEntry {
		public int 			index			=0;
		public string 		label			=string.Empty;
		public string 		text			=string.Empty;
	}
	
	////////////////////////////// Build secondary weapon votelists
	
	void MATCH_getNewSecWeapVotePool() {
		int i;
		
		string secList = string.Empty;
		
		//3 weap votes
		for (i=0;i<voteList_secWeap.Length;i++) {
			voteList_secWeap[i].numVotes=0;
			int newRand=Random.Range(0,voteList_playerWeaponsPool.Count);		
			if (i==0) {
				voteList_secWeap[i].type = currentSecondaryWeap;
			} else {
				voteList_secWeap[i].type = voteList_playerWeaponsPool[newRand];
				// Removing the drawn weapon keeps it out of later slots, so the pool shrinks by
				// one for each slot after the first.
				voteList_playerWeaponsPool.RemoveAt(newRand);
			}
		
			secList += string.Empty + voteList_secWeap[i].type + ",";	
		}
			
		// Three slots holding 4, 7 and 2 build "4,7,2,", and TrimEnd drops the trailing comma to
		// give "4,7,2".
		secList=secList.TrimEnd(new char[]{','});
		networkView.RPC("GET_voteList_secWeaps", RPCMode.Others, secList);
	}

	[RPC]
	void update_playerInfo(int numTeams) {
		MATCH_NumberOfTeams = numTeams;		
	}
	
	//////////////// Lobby
	void OnNewPlayerConnect(NetworkViewID newPlayer) {

	}
	
	///////////////////////////// Custom build classes
	public class cs_gameMode {
		public int type;
		public int numVotes;
		public cs_gameMode (int mode, int votes) {
			type = mode;
			numVotes = votes;
		}
	}	
	
	public class cs_mapWeaps {
		public int type;
		public int numVotes;
		public cs_mapWeaps (int weap, int votes) {
			type = weap;
			numVotes = votes;
		}
	}

	public class cs_priWeaps {
		public int type;
		public int numVotes;
		public cs_priWeaps (int weap, int votes) {
			type = weap;
			numVotes = votes;
		}
	}
	
	public class cs_secWeaps {
		public int type;
		public int numVotes;
		public cs_secWeaps (int weap, int votes) {
			type = weap;
			numVotes = votes;
		}
	}
	
	public class cs_Maps {
		public int map;
		public int numVotes;
		public cs_Maps (int tmpMap, int votes) {
			map = tmpMap;
			numVotes = votes;
		}
	}	
	
}
