using UnityEngine;
using System;
using System.Collections.Generic;

namespace SyreVik.CrossPromotion
{
	public class AdDataSetting
	{
		public List<AdData> m_AdList = new List<AdData>();

		/// <summary>
		/// Store the eligible Ad, for easy Ad switching.
		/// </summary>
		public List<int> m_PlayListOrder = new List<int>();

		/// <summary>
		/// Constructs a Random number generator. 
		/// </summary>
		static System.Random s_Random = new System.Random();

		/// <summary>
		/// Sorts the Ad order by giving priority to this orders. 
		/// </summary>
		public void CreatePlayListOrder()
		{

			List<AdData> tempList = new List<AdData>();

			// Walks backwards so RemoveAt does not shift entries not yet visited.
			for(int i = m_AdList.Count - 1; i >= 0; i--)
			{
				// Order of zero or less counts as unranked.
				if(m_AdList[i].Order <= 0)
				{
					tempList.Add(m_AdList[i]);
					m_AdList.RemoveAt (i);
				}
			}
			// Ascending by Order. Ties keep no guaranteed order.
			m_AdList.Sort((AdData inA, AdData inB)=>
				{
					return inA.Order - inB.Order;
				});
			// Random pick without replacement.
			while(tempList.Count > 0)
			{
				int randomIndex = s_Random.Next(tempList.Count);
				m_AdList.Add(tempList[randomIndex]);
				tempList.RemoveAt (randomIndex);
			}

			// Indices into the reordered m_AdList, 0 to n-1.
			m_PlayListOrder.Clear ();
			for(int i = 0; i < m_AdList.Count; i++)
			{
				m_PlayListOrder.Add(i);
			}
		}
	}
}
