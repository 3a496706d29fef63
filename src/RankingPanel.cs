/*
 * Asks the server's RowBookHandler.GetRanking command for one stage's ranking and writes it into a
 * fixed set of labels. ShowRanking posts the stage ID, rebuilds RankList from the reply's Ranks
 * array in the order the reply gives it, then fills each label or blanks it. OnShow lets the back
 * key hide the panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Game;
using SimpleJson;
using SyreVik.Framework;
using SyreVik.Ranking;
using SyreVik.UI;

/// <summary>
/// A stage's ranking from the game's server, fastest first, one label a row.
/// </summary>
public class RankingPanel : UIBasePanel
{
	public const string NAME = "Ranking/RankingPanel";

	public List<Dynamic3DText> RankLabels = new List<Dynamic3DText>();

	public List<RankData> RankList = new List<RankData>();

	protected override void OnShow(object data)
	{
		AndroidBackButtonManager.Instance.AddListener(gameObject, () =>
		{
			OnClose();
		});
	}

	public void ShowRanking(StageSetting inSetting)
	{
		JsonObject theRequest = new JsonObject();
		theRequest["Type"] = inSetting.ID;

		GameManager.GetFramework<WWWManager>().Request("RowBookHandler.GetRanking", theRequest, (theError, theResult) =>
		{
			RankList.Clear();
			// A reply without Ranks, such as the empty object WWWManager hands on after a failed
			// transfer, leaves the list empty and blanks every label.
			IEnumerable theRows = theResult.ContainsKey("Ranks") ? theResult["Ranks"] as IEnumerable : null;
			if (theRows != null)
			{
				foreach (object theRow in theRows)
				{
					JsonObject theRecord = (JsonObject)theRow;
					RankData theData = new RankData();
					// Ranks are numbered from 1 in arrival order.
					theData.Rank = RankList.Count + 1;
					theData.Name = theRecord["Name"].ToString();
					theData.Score = System.Convert.ToSingle(theRecord["Time"], CultureInfo.InvariantCulture);
					theData.FB = theRecord.ContainsKey("FB") && theRecord["FB"] != null ? theRecord["FB"].ToString() : null;
					RankList.Add(theData);
				}
			}

			// Rows past the list are blanked.
			for (int i = 0; i < RankLabels.Count; i++)
			{
				// With five labels and a reply of three rows, labels 0 to 2 read "rank. name time"
				// and labels 3 and 4 are set empty.
				RankLabels[i].Text = i < RankList.Count
					? string.Format("{0}. {1} {2}", RankList[i].Rank, RankList[i].Name, GameHUD.GetTimeString(RankList[i].Score))
					: string.Empty;
			}
		});
	}

	void OnClose()
	{
		Hide();
	}
}
