/*
 * Ranking entry; Rank and FBPicture are NonSerialized, so only Name, Score and FB are serialized.
 */
using System;
using UnityEngine;


namespace SyreVik.Ranking {
	public class RankData {
		public string Name = string.Empty;
		public float Score = 0;
		public string FB;
		
		[NonSerialized]
		public int Rank = 0;
		[NonSerialized]
		public Texture2D FBPicture = null;
	}
}
