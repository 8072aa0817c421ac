/*
 * Runs a horizontal country picker. The arrow handlers keep Index within 0 to ElementCount-1, and
 * Update eases the Content strip toward that index. On selection, the matching country is saved to
 * PlayerPrefs and the loading scene is opened, bound for server login. Other scripts read the
 * static enemy table and the locale accessors.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocaleSelectionManager : MonoBehaviour {

    /// <summary>
    /// The order matters: these values, 0 to 11, are saved to PlayerPrefs and used as flag indices.
    /// </summary>
    public enum Country {Australia, China, England, France, Germany, India, Iran, Israel, Japan, Pakistan, Russia, USA}
    public const string TANK_FUTURE_FORCE_LOCALE = "TANK_FUTURE_FORCE_LOCALE";
    
    public float Jump;
    public Transform Content;
    public int ElementCount;

    private int Index = 0;

    public static Dictionary<Country, Country[]> EnemyMapping = new Dictionary<Country, Country[]>{
        {Country.Australia,         new [] {Country.England, Country.India, Country.USA}}, 
        {Country.China,             new [] {Country.USA, Country.England, Country.India}}, 
        {Country.England,           new [] {Country.Germany, Country.Australia, Country.China}}, 
        {Country.France,            new [] {Country.Germany, Country.Israel}}, 
        {Country.Germany,           new [] {Country.England, Country.France}}, 
        {Country.India,             new [] {Country.Pakistan, Country.China}}, 
        {Country.Iran,              new [] {Country.Israel, Country.USA, Country.Australia}}, 
        {Country.Israel,            new [] {Country.China, Country.Iran}}, 
        {Country.Japan,             new [] {Country.USA, Country.England}}, 
        {Country.Pakistan,          new [] {Country.India, Country.Israel}}, 
        {Country.Russia,            new [] {Country.USA}}, 
        {Country.USA,               new [] {Country.Russia}}
    };

    // Use this for initialization
    void Start () {

    }
	
    // Update is called once per frame
    void Update () {
        // Each frame closes a Time.deltaTime*3 share of the gap. For example, with Jump 400 and
        // Index 2 the target x is -800, and at 60 fps about 5% of the remaining distance is
        // covered per frame.
        Content.localPosition = Vector3.Lerp(Content.localPosition, new Vector3(Index * Jump * -1, Content.localPosition.y, Content.localPosition.z), Time.deltaTime * 3);
    }

    void OnRightArrow()
    {
        if(Index < ElementCount - 1)
            Index++;
    }

    void OnLeftArrow()
    {
        if(Index > 0)
            Index--;
    }

    void OnSelect()
    {
        LocalityItem[] Localities = GetComponentsInChildren<LocalityItem>();
        foreach (LocalityItem Element in Localities)
        {
            // Items are matched by country value rather than by child order, so country n must sit
            // at step n of the strip for the centred item to be the one chosen.
            if (Element.ID == Index)
            {
				SetLocale(Element.ID);
				SwitchScreenScript.Target = "ServerLogin";
            	Application.LoadLevel ("LoadingScene");
            }
        }
    }
	
	public static int GetLocale()
	{
		return PlayerPrefs.GetInt(TANK_FUTURE_FORCE_LOCALE, -1);	
	}
	
	public static void SetLocale(int locale)
	{
		PlayerPrefs.SetInt(TANK_FUTURE_FORCE_LOCALE, locale);	
	}
}
