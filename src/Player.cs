/*
 * Keeps one player's id, password, screen name, join date, score and currency balances in
 * PlayerPrefs under player.* keys. Score and currency changes are saved at once and reported
 * through static events. LocalPlayer lazily builds one shared instance from saved prefs. Every
 * constructed Player subscribes to Actor.ActorDied and gains the death's points when its own actor
 * made the kill.
 */
using UnityEngine;

public class Player {
	
	public bool debug = false;
	
	private Actor actor;
	
	private static Player localPlayer;
	
	private string id;
	private string password;
	private string screenname;
	private string joindate;
	
	/// <summary>
	/// Balances indexed by currency type; Create or Load sets the length, and any index outside it
	/// throws.
	/// </summary>
	private int[] currencies;
	private int score;
	
	public delegate void PlayerScoreChangedHandler(Player player, int pointsGained, int newScore);
	public static event PlayerScoreChangedHandler PlayerScoreChanged;
	
	public delegate void PlayerCurrencyChangedHandler(Player player, int currencyType, int changedBy, int newCurrencyAmount);
	public static event PlayerCurrencyChangedHandler PlayerCurrencyChanged;
	
	
	public Player(){
		
		Actor.ActorDied += new Actor.ActorDiedHandler(OnActorDied);
		
	}
	
	/// <summary>
	/// Links both ways by also assigning the actor's Player; reassigning the same actor does
	/// nothing, and null clears only this side.
	/// </summary>
	public Actor Actor {
		get{return actor;}
		set{
			if(actor == value)
				return;
			actor = value;
			if (actor != null)
				actor.Player = this;
		}
	}
	
	/// <summary>
	/// The first access creates and loads the instance; without saved data, the fields come back as
	/// empty strings, score 0 and no currencies.
	/// </summary>
	public static Player LocalPlayer{
		
		get{
			if(localPlayer == null){
				localPlayer = new Player();
				localPlayer.Load();
			}
			return localPlayer;
		}
		
	}
	
	public string Screenname{
		get{return screenname;}
		set{
			screenname = value;
		}
	}
	
	public string Id{
		get{return id;}
		private set{
			id = value;
		}
	}
	
	
	public string Password{
		get{return password;}
		private set{
			password = value;
		}
	}
	
	
	public string Joindate{
		get{return joindate;}
		private set{
			joindate = value;
		}
	}
	
	
	public bool HasCurrency(int currencyType, int amount){
		
		return (currencies[currencyType] >= amount);
		
	}
	
	public int CurrencyAmount(int currencyType){
		return currencies[currencyType];
	}
	
	// Returns true if subtraction was possible and successful
	public bool SubtractCurrency(int currencyType, int amount){

		if (debug == true)
			Debug.Log("Player.SubtractCurrency() "+currencyType+" "+amount);
		
		if(currencies[currencyType] < amount){
			return false;
		}
		
		currencies[currencyType] -= amount;
		
		if (PlayerCurrencyChanged != null) {
			PlayerCurrencyChanged(this, currencyType, -amount, currencies[currencyType]);
		}
		
		Save();
		
		return true;
	}
	
	public void AddCurrency(int currencyType, int amount){
		
		if (debug == true)
			Debug.Log("Player.AddCurrency() "+currencyType+" "+amount);
		
		currencies[currencyType]+=amount;
		
		if (PlayerCurrencyChanged != null) {
			PlayerCurrencyChanged(this, currencyType, amount, currencies[currencyType]);
		}
		
		Save();
	}
	
	public int Score{
		get{return score;}
	}
	
	/// <summary>
	/// Saves the zeroed score but raises no PlayerScoreChanged.
	/// </summary>
	public void WipeScore() {
		
		if (debug)
			Debug.Log("Player.WipeScore()");
		
		score = 0;
		
		Save();
	}
	
	/// <summary>
	/// Zero points are ignored with no event or save; negative values lower the score.
	/// </summary>
	public virtual void AddPoints(int p) {
		
		if (debug == true)
			Debug.Log("Player.AddPoints() "+p);
		
		if (p == 0) {
			return;
		}
		
		score += p;
		
		if (PlayerScoreChanged != null) {
			PlayerScoreChanged(this, p, score);
		}
		
		Save();
	}
	
	public bool Exists(){
		return (PlayerPrefs.HasKey("player.id"));
	}
	
	public void Create(string screenname, int numCurrencies){
		
		if (debug)
			Debug.Log("Player.Create() "+screenname);
		
		// A GUID in N format is 32 hex digits, cut to 30 here; the password is built the same way.
		Id = System.Guid.NewGuid().ToString("N");
		if(Id.Length > 30){
			Id = Id.Remove(30);
		}
		Password = System.Guid.NewGuid().ToString("N");
		if(Password.Length > 30){
			Password = Password.Remove(30);
		}
		Screenname = screenname;
		currencies = new int[numCurrencies];
		// Today's date formatted by the current culture, stored as text.
		Joindate = System.DateTime.Today.ToString();
		
		Save();
	}
	
	/// <summary>
	/// Missing keys read as empty strings or 0, so the stored count decides how many currency keys
	/// are read.
	/// </summary>
	public void Load(){
		
		if (debug)
			Debug.Log("Player.Load()");
		
		Id = PlayerPrefs.GetString("player.id");
		Password = PlayerPrefs.GetString("player.password");
		Screenname = PlayerPrefs.GetString("player.screenname");
		score = PlayerPrefs.GetInt("player.score");
		
		int numCurrencies = PlayerPrefs.GetInt("player.numCurrencies");
		currencies = new int[numCurrencies];
		for(int i=0; i<currencies.Length; i++){
			currencies[i] = PlayerPrefs.GetInt("player.currency"+i);
		}
		
		Joindate = PlayerPrefs.GetString("player.joindate");
		
		if (debug == true)
			Debug.Log(" --- "+Screenname);
	}
	
	public void Save(){

		if (debug == true)
			Debug.Log("Player.Save() "+Screenname);
		
		PlayerPrefs.SetString("player.id", Id);
		PlayerPrefs.SetString("player.password", Password);
		PlayerPrefs.SetString("player.screenname", Screenname);
		PlayerPrefs.SetInt("player.score", score);
		
		// Load reads only as many player.currencyN keys as this count.
		PlayerPrefs.SetInt("player.numCurrencies", currencies.Length);
		for(int i=0; i<currencies.Length; i++){
			PlayerPrefs.SetInt("player.currency"+i, currencies[i]);
		}
		
		PlayerPrefs.SetString("player.joindate", Joindate);
		
		// Writes the preferences to disk now rather than waiting for application exit.
		PlayerPrefs.Save();
	
		if (debug == true)
			Debug.Log(" --- saved");
	}
	
	private void OnActorDied(Actor killed, Actor killedBy, int points){
		
		if (debug == true)
			Debug.Log("Player.OnActorDie");
		
		if (killedBy == actor) {
			AddPoints(points);
		}
	}
}
