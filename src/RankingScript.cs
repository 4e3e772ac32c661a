/*
 * Fills an NGUI table with ranking rows, either from a string saved in PlayerPrefs or from text
 * returned by a web request, and sets a localized title for the chosen source. Both sources go
 * through ProcessRanking, which clears the existing rows before adding new ones, so each load
 * replaces the table.
 */
using UnityEngine;
using System.Collections;

public class RankingScript : MonoBehaviour
{
    public GameObject LinhaRankingPrefab;
    public UILabel TituloPontuacaoLabel;

    void Start()
    {
        LoadLocalRanking();
    }

    public void LoadLocalRanking()
    {
        // If the key was never saved, GetString returns an empty string, so ProcessRanking only
        // clears the table.
        string csvRanking = PlayerPrefs.GetString(Constants.LOCAL_SAVE_KEY);
        ProcessRanking(csvRanking);
        TituloPontuacaoLabel.text = Localization.instance.Get("Pontuação Local");
    }

    public void LoadRemoteRanking()
    {
        // The coroutine finishes on a later frame, so the title changes before the web rows
        // arrive.
        StartCoroutine(RequestRemoteRanking());
        TituloPontuacaoLabel.text = Localization.instance.Get("Pontuacao_Web");
    }

    IEnumerator RequestRemoteRanking()
    {
        WWW www = new WWW(Constants.SERVER_BASE_URL + Constants.SERVER_LOAD_RANKING_SCRIPT);
        yield return www;

        // On a failed request the table is emptied, so no local rows stand under the web heading.
        if (www.error == null)
        {
            ProcessRanking(www.text);
        }
        else
        {
            ProcessRanking(string.Empty);
        }
    }

    private void CleanRankingTable()
    {
        foreach (Transform child in transform)
        {
            GameObject.Destroy(child.gameObject);
            GetComponent<UITable>().repositionNow = true;
        }
    }

    private void ProcessRanking(string csvRanking)
    {
        CleanRankingTable();
        if (!string.IsNullOrEmpty(csvRanking))
        {
            foreach (string line in csvRanking.Split('\n'))
            {
                // Fields are separated by ';' and the third field is skipped: "1;Ana;x;500" gives
                // position "1", name "Ana", score "500".
                string[] values = line.Split(';');
                string posicao = values[0];
                string nome = values[1];
                string pontuacao = values[3];

                GameObject linhaRanking = NGUITools.AddChild(gameObject, LinhaRankingPrefab);
                linhaRanking.transform.FindChild("Posicao").GetComponent<UILabel>().text = posicao;
                linhaRanking.transform.FindChild("Nome").GetComponent<UILabel>().text = nome;
                linhaRanking.transform.FindChild("Pontuacao").GetComponent<UILabel>().text = pontuacao;
                GetComponent<UITable>().repositionNow = true;

            }
        }

        UITable table = GetComponent<UITable>();
        // This also runs when no rows were added, so an emptied table is laid out again.
        table.repositionNow = true;
    }
}
