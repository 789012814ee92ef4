using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;
using UnityEngine.UI;

/// <summary>
/// Downloads a list of other games and shows one at random on the more-games button, skipping the
/// entry titled thisGameName.
/// </summary>
public class LoadXML : MonoBehaviour {
    public static LoadXML instance;
    [System.Serializable]
    public struct moreGamesLnks
    {
        public string gameTitle;
        public string gameThumb;
        public string gameLink;
    }

    public GameObject buttonGO;
    public Text headerButton;
    public string thisGameName;
    public string listUrl = "http://www.evvario.com/links/moregames.xml";
    int whichGame;

    public List<moreGamesLnks> RecomendedGames;

    void Awake() {
        CreateInstance();
    }

    void CreateInstance() {
        if (instance == null) {
            instance = this;
        }
    }

	/// <summary>
	/// The list stays empty until the download finishes, and FindRandomGame returns early on an
	/// empty list.
	/// </summary>
	IEnumerator Start () {
        //Load the xml with url through WWW()
        WWW www = new WWW(listUrl);
        yield return www;

        // Check if we downloaded it properly
        if (www.error == null)
        {
            //You can display the raw xml information using 
            Debug.Log("Loaded following XML " +www.data);

            //Create a new XmlDocument instance
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, DTDs or external entities in the downloaded text are not fetched.
            xmlDoc.XmlResolver = null;

            //Load your xml document
            xmlDoc.LoadXml(www.data);

            //Obtain all your nodes
            XmlNodeList moreGamesLnkNode = xmlDoc.SelectNodes("moregames/link");
           
            //Start processing your nodes data
            ProcessLinks(moreGamesLnkNode);
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
	}

    /// <summary>
    /// Each link node needs title, image and urllink children. A missing one makes SelectSingleNode
    /// return null and InnerText throw.
    /// </summary>
    void ProcessLinks(XmlNodeList nodes)
    {
        //Process multiple link 
        foreach (XmlNode node in nodes)
        {            
            RecomendedGames.Add(new moreGamesLnks()
            {
                gameTitle = node.SelectSingleNode("title").InnerText,
                gameThumb = node.SelectSingleNode("image").InnerText,
                gameLink = node.SelectSingleNode("urllink").InnerText
            });
        }

        FindRandomGame();


    }


    public void FindRandomGame() {        
        if (RecomendedGames == null || RecomendedGames.Count == 0 || !RecomendedGames.Exists(g => g.gameTitle != thisGameName))
        {
            return;
        }
        whichGame = UnityEngine.Random.Range(0, RecomendedGames.Count);                
        // Rerolls until the title differs from this game; a list with no other title returned above.
        while (thisGameName == RecomendedGames[whichGame].gameTitle)
        {
            whichGame = UnityEngine.Random.Range(0, RecomendedGames.Count);
        }
        // Start the image downloader
        StartCoroutine(LinkShow());
    }

    IEnumerator LinkShow()
    {
        //  Get / Advertise random app from xml file
        Texture2D texture = new Texture2D(256, 256);

        // The 256x256 size is replaced by the downloaded image's size.
        WWW www = new WWW(RecomendedGames[whichGame].gameThumb);
        yield return www;
        www.LoadImageIntoTexture(texture);

        // An inactive button keeps its old picture and interactable state.
        if (buttonGO.activeSelf)
        {
            buttonGO.GetComponent<RawImage>().texture = texture;
            headerButton.text = RecomendedGames[whichGame].gameTitle;
            buttonGO.GetComponent<Button>().interactable = true;
        }
    }
       
    public void GoGameLink(){
        // Opens whichever game the last FindRandomGame picked.
        Application.OpenURL(RecomendedGames[whichGame].gameLink);
    }    
    
}
