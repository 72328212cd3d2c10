/*
 * Fills a leaderboard view model from HTTP replies that return JSON arrays of username and points.
 * GetLeaderboard clears the list and asks for the local player's rank. When that reply arrives, it
 * requests an 18-row window that ends at that rank, and it also refreshes the top-three slots at
 * the same time. Search clears the list and fills it with matching players numbered from 1. The
 * _request field holds the latest list request, so a stale reply is ignored, for example a rank
 * reply that lands after a search.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Invert.MVVM;
using SimpleJSON;
using UnityEngine.UI;

public class LeaderboardController : LeaderboardControllerBase
{
    private LeaderboardViewModel _vm;
    /// <summary>
    /// Zero-based rank of the first row in the list; row i is shown at position _min + i + 1.
    /// </summary>
    private int _min = 0;
    /// <summary>
    /// Row count sent with the ranking request; the rank reply sets it to 18.
    /// </summary>
    private int _offset = 5;
    /// <summary>
    /// Address prefix copied from SFSManagerController.HOST at initialization; a request sent
    /// before then uses an empty prefix.
    /// </summary>
    private string _host = string.Empty;
    // The request whose reply may still fill the list; replies to earlier requests are dropped.
    private WWW _request;

    public override void InitializeLeaderboard(LeaderboardViewModel leaderboard)
    {
        _vm = leaderboard;
        _host = SFSManagerController.HOST;
    }

    public override void GetLeaderboard(LeaderboardViewModel leaderboard)
    {
        base.GetLeaderboard(leaderboard);

        // Cleared up front, so the list stays empty until the ranking reply arrives, and stays
        // empty if a request fails.
        leaderboard.players.Clear();

        string url = _host + "get-player-rank.php?username=" + WWW.EscapeURL(SFSManagerController.smartFox.MySelf.Name);
        WWW www = new WWW(url);
        // Makes the rank request current; a Search before its reply replaces _request, and
        // WaitForRequestRank then stops without loading rows.
        _request = www;
        StartCoroutine(WaitForRequestRank(www));

        Debug.Log("WWW url = " + url);

        // The top-three request is not stored in _request, so a later request never causes its
        // reply to be dropped.
        GetLeaderboardTop3();


    }

    public void GetLeaderboardTop3()
    {
        string url = _host + "get-classement.php?min=" + 0 + "&offset=" + 3;
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequestTop3(www));

        Debug.Log("WWW url = " + url);
    }

    public override void Search(LeaderboardViewModel leaderboard, string arg)
    {
        base.Search(leaderboard, arg);

        leaderboard.players.Clear();
        // Resetting _min numbers search rows from 1, whatever an earlier ranking load set.
        _min = 0;

        string url = _host + "search-player.php?search=" + WWW.EscapeURL(arg ?? string.Empty);
        WWW www = new WWW(url);
        _request = www;
        StartCoroutine(WaitForRequest(www));

        Debug.Log("WWW url = " + url);
    }

    private IEnumerator WaitForRequestRank(WWW www)
    {
        yield return www;
        // Stops here if another GetLeaderboard or a Search has replaced this request.
        if (www != _request) yield break;

        // check for errors
        if (www.error == null) {
            Debug.Log("WWW Ok!: " + www.data);


            JSONNode json = JSON.Parse(www.data);

            Debug.Log("WWW node[0] = " + json[0]["rank"].Value);

            // Example: a rank of 25 gives _min 7, so rows are numbered from 8. A rank of 10 gives
            // -8, which is clamped to 0 below, so rows start at 1. int.Parse throws if the rank
            // text is not a number.
            _min = int.Parse(json[0]["rank"].Value) - 18;
            _offset = 18;

            if (_min < 0)
            {
                _min = 0;
            }

            string url = _host + "get-classement.php?min=" + _min + "&offset=" + _offset;
            WWW www1 = new WWW(url);
            // The follow-up request becomes current, so WaitForRequest accepts its rows unless a
            // Search replaces it first.
            _request = www1;
            StartCoroutine(WaitForRequest(www1));

            Debug.Log("WWW url = " + url);

        } else {
            Debug.Log("WWW Error: "+ www.error);
        }    
    }


    private IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // Replies that arrive before InitializeLeaderboard, or after a newer request, are dropped.
        if (_vm != null && www == _request)
        {
            // check for errors
            if (www.error == null)
            {
                Debug.Log("WWW Ok!: " + www.data);


                JSONNode json = JSON.Parse(www.data);

                Debug.Log("node : " + json[0]["username"].Value);

                // Rows are appended to whatever the list already holds; GetLeaderboard and Search
                // clear it before sending.
                for (int i = 0; i < json.Count; i++)
                {
                    LeaderboardPlayerViewModel p = new LeaderboardPlayerViewModel(new LeaderboardPlayerController());
                    p.username = json[i]["username"].Value;
                    p.points = int.Parse(json[i]["points"].Value);

                    // Numbering starts from _min: the rank reply sets it, and a search resets it to 0.
                    p.position = _min + i + 1;
                    Debug.Log("p.position = " + p.position);
                    _vm.players.Add(p);
                }

              

            }
            else {
                Debug.Log("WWW Error: "+ www.error);
            }  
        }
    }


    private IEnumerator WaitForRequestTop3(WWW www)
    {
        yield return www;

        // Unlike the list reply, this reply is not checked against _request.
        if (_vm != null)
        {
            // check for errors
            if (www.error == null)
            {
                Debug.Log("WWW Ok!: " + www.data);


                JSONNode json = JSON.Parse(www.data);

                Debug.Log("node : " + json[0]["username"].Value);

                // Walks the existing top3 slots that the reply fills; slots past its end are left as
                // they are. Slots get positions 1, 2, 3 in reply order.
                for (int i = 0; i < _vm.top3.Count && i < json.Count; i++)
                {
                    LeaderboardPlayerViewModel p = _vm.top3.ElementAt(i);
                    p.username = json[i]["username"].Value;
                    p.points = int.Parse(json[i]["points"].Value);

                    p.position = i + 1;
                }

              

            }
            else {
                Debug.Log("WWW Error: "+ www.error);
            }  
        }
    }


}
