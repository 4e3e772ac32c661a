using UnityEngine;
using System;
using System.Collections;

public class SubmeterScoreScript : MonoBehaviour 
{
	
	public UILabel nomeLabel;
	public UILabel emailLabel;
	
	
	void Start () 
	{
		
	}
	
	void OnClick()
	{
		SaveRanking(nomeLabel.text, emailLabel.text, GameManager.gameManagerInstance.currentPlayer.playerScore);	
	}
	
	public void SaveRanking(string apelido, string email, int pontuacao)
	{
		// Marked as sent before either save runs, so a failed upload still counts as sent.
		CanchaManager.canchaManagerInstance.scoreSent = true;
		
		SaveLocalRanking(apelido, email, pontuacao);
		SaveRemoteRanking(apelido, email, pontuacao);
	}
	
	void SaveLocalRanking(string apelido, string email, int pontuacao)
	{
		// An empty or missing key yields an empty string, which AddNewRecord treats as no existing
		// rows.
		string csvRanking = PlayerPrefs.GetString( Constants.LOCAL_SAVE_KEY );
		
		// The row separators ';' and '\n' become spaces, so a name or email can't split its row.
		csvRanking = AddNewRecord(apelido.Replace(';', ' ').Replace('\n', ' '), (email ?? string.Empty).Replace(';', ' ').Replace('\n', ' '), pontuacao, csvRanking);
		
		PlayerPrefs.SetString( Constants.LOCAL_SAVE_KEY, csvRanking );
	}
	
	void SaveRemoteRanking(string apelido, string email, int pontuacao)
	{
		StartCoroutine(SaveRemoteRankingCoroutine(apelido, email, pontuacao));
	}
	
	void ClearLocalRanking()
	{
		PlayerPrefs.SetString( Constants.LOCAL_SAVE_KEY, string.Empty );		
	}
	
	private IEnumerator SaveRemoteRankingCoroutine(string apelido, string email, int pontuacao)
	{		
		string url = Constants.SERVER_BASE_URL + Constants.SERVER_SEND_RANKING_SCRIPT;
		// The device id is appended unescaped; only the name and email go through
		// EscapeDataString.
		url += "?apelido=" + Uri.EscapeDataString(apelido) + "&email=" + Uri.EscapeDataString(email ?? string.Empty) + "&pontuacao=" + pontuacao + "&device_id=" + SystemInfo.deviceUniqueIdentifier;		
		
		WWW www = new WWW(url);
		
		yield return www;
		
		// Upload failures are only logged, with no retry, while the local ranking is already
		// saved.
		if(www.error != null)
		{
			Debug.Log(www.error);	
		}
	}
	
	/// <summary>
	/// Rows are "position;apelido;email;pontuacao", highest first. At most ten stored rows are
	/// read and at most ten written, and positions are renumbered from 1 on each rewrite.
	/// </summary>
	string AddNewRecord(string newApelido, string newEmail, int newPontuacao, string csvRanking)
	{
		string newCsvRanking = string.Empty;
		
		int newRankingPosition = 1;
		bool found = false;	
		
		if(!string.IsNullOrEmpty(csvRanking))
		{
			string[] rows = csvRanking.Split('\n');
			
			for(int i = 1; i <= rows.Length && i <= 10; i++)
			{
				string row = rows[i-1];
				string[] valuesArray = row.Split(';');
				
				//Apelido
				string apelido = valuesArray[1];
				//Email
				string email = valuesArray[2];			
				//Pontuacao
				int pontuacao = Convert.ToInt32(valuesArray[3]);		
				
				// A strictly higher score goes above the current row, so a tie keeps the older row
				// ahead.
				if(!found && newPontuacao > pontuacao)
				{
					//Slot new record before the current row
					newCsvRanking = AddRecordRow(newRankingPosition, newApelido, newEmail, newPontuacao, newCsvRanking);					
					newRankingPosition++;						
					found = true;				
				}
				else if(!found && newPontuacao <= pontuacao && newApelido.Equals(apelido))
				{
					//Same player scores lower points, ignore this entry
					found = true;
				}
				
				// A row pushed below the tenth place by the new score is dropped.
				if(newRankingPosition <= 10)
				{
					newCsvRanking = AddRecordRow(newRankingPosition, apelido, email, pontuacao, newCsvRanking);					
				}
				newRankingPosition++;		
				
			}
		}
		
		// An unplaced score is appended while fewer than ten rows were written, so it can take
		// the tenth place.
		if(!found && newRankingPosition <= 10)
		{
			newCsvRanking = AddRecordRow(newRankingPosition, newApelido, newEmail, newPontuacao, newCsvRanking);					
		}
		
		return newCsvRanking;
	}
	
	string AddRecordRow(int newRanking, string newApelido, string newEmail, int newPontuacao, string csvRanking)
	{
		// Newline goes only between rows, so the text never ends with an empty row.
		if(!string.IsNullOrEmpty(csvRanking))
		{
			csvRanking += "\n";	
		}
		
		csvRanking += newRanking + ";" + newApelido + ";" + newEmail + ";" + newPontuacao;
		            
		return csvRanking;
	}
}
