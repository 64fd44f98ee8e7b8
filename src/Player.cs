using UnityEngine;
using System.Collections;

/// <summary>
/// class of player
/// this represent player as an object inside the world 
/// </summary>
[RequireComponent(typeof(PlayerCombat))]
public class Player : Unit {
	#region Private fields - changeable parts.

	//	Changeable parts
	//	weapon. should be usable.
	public Weapon mainWeapon;
	Weapon secondWeapon;
	//	energy; used for changeable parts.

	[SerializeField] float _energy;
	[SerializeField] float _maxEnergy;
	//	parts
	//	legs have a speed modifier
	Legs legs;
	//	arms have a strength modifier
	Arms arms;
	//	battery has an energy modifier
	Battery battery;


	#endregion
	// gui
	PlayerInventory inventory;
		QuestLog questLog;
		//get a reference to the player's combat
		public PlayerCombat combatSystem;
	GUIInventory gui;

	public Transform mainWeapLoc;
	public Transform offWeapLoc;
	public Transform handLocation;


	DynamoPower dynamo;
	Journal journal;
	
	public int money;

	#region properties

	/// <summary>
	/// Gets or sets the energy.
	/// </summary>
	/// <value>The energy.</value>
	public float Energy{
		get { return _energy;}
		set { _energy = value;}
	}
	/// <summary>
	/// Gets or sets the maximum energy.
	/// </summary>
	/// <value>The max energy.</value>
	public float MaxEnergy
	{
		get {	return _maxEnergy;	}
		set {	_maxEnergy = value;	}
	}
	/// <summary>
	/// Gets the player's quest log.
	/// </summary>
	/// <value>The quest log.</value>
	public QuestLog QuestLog{
		get { return questLog;  }
	}

	#endregion
	#region Getters

	public PlayerCombat PlayerCombat(){
		return this.combatSystem;
	}

	/// <summary>
	/// Gets the player inventory (not world inventory).
	/// </summary>
	/// <returns>The player inventory.</returns>
	public PlayerInventory GetPlayerInventory () {
		return inventory;
	}

	
	/// <summary>
	/// Gets the journal.
	/// </summary>
	/// <returns>The journal.</returns>
	public Journal GetJournal () {
		return journal;
	}

	public DynamoPower GetDynamo () {
		return dynamo;
	}
	
	#endregion

	/// <summary>
	/// Determines whether this instance has low energy.
	/// </summary>
	/// <returns><c>true</c> if this instance has low energy; otherwise, <c>false</c>.</returns>
	public bool HasLowEnergy(){
		// Low energy means below 5% of the maximum. For example, with MaxEnergy 200 it is low
		// below 10.
		return Energy < MaxEnergy / 20; 
	}

	/// <summary>
	/// Determines whether this instance has full energy.
	/// </summary>
	/// <returns><c>true</c> if this instance has full energy; otherwise, <c>false</c>.</returns>
	public bool HasFullEnergy(){
		// Exact float equality. This only holds when AddEnergy has clamped Energy to MaxEnergy.
		return Energy == MaxEnergy;
	}

	void Awake(){
		gui = GameObject.FindGameObjectWithTag("GUI").GetComponentInChildren<GUIInventory>();
		inventory = GetComponent<PlayerInventory>();
		dynamo = GameObject.Find("Dynamo").GetComponent<DynamoPower>();
		journal = GameObject.Find("Journal").GetComponent<Journal>();
		questLog = new QuestLog();
		questLog.owner = this;

	}


	void Start () {

		if (inventory == null) {
			Debug.LogError("Player has no inventory attached.");
		}
		legs = GetComponentInChildren<Legs>();
		arms = GetComponentInChildren<Arms>();
		battery = GetComponentInChildren<Battery>();
		Weapon[] weapons = GetComponentsInChildren<Weapon>();
		// Weapons are mounted before the limbs are applied. The GUI shadow slots are locator 8 for
		// the main weapon and locator 9 for the off-hand.
		InitWeapons(weapons);
		if (legs == null || arms == null || battery == null) {
			Debug.LogError("player has no legs or arms or battery");
		}
		// At start each part is already the current part, so these calls leave the stats as set,
		// which already count the parts. ChangeArms has no same-part check.
		ChangeArms(arms);
		ChangeLegs(legs);
		ChangeBattery(battery);
		if (mainWeapon != null)
			ChangeDamage(0, mainWeapon.Damage);
	}
	protected override void OnDeath (Unit killer) 
	{
		base.OnDeath (killer);
		Camera.main.GetComponent<Blur>().enabled = true;
		GetComponent<PlayerController>().SetDead ();
	}
		
	#region Handling of parts

	// setting a weapon
	public void SetWeapon(bool isMain, Transform locator, Weapon assign) 
	{
		assign.gameObject.GetComponent<InteractiveChangeablePart>().enabled = false;
		assign.transform.rotation = locator.rotation;
		assign.transform.position = locator.position;
		assign.transform.parent = locator;
		if (isMain)
			this.mainWeapon = assign;
		else
			this.secondWeapon = assign;
	}

	private void InitWeapons(Weapon[] weapons) {
		foreach (Weapon weapon in weapons) {
			if (weapon.main) {
				SetWeapon(true, mainWeapLoc, weapon);
				gui.SetShadowWeapon(mainWeapon, GetPlayerInventory().GetLocator(8), Weapon.SCALE);
			}
			else {
				SetWeapon(false, offWeapLoc, weapon);
				gui.SetShadowWeapon(secondWeapon, GetPlayerInventory().GetLocator(9));
			}
		}
	}

	void Update () {

	}

	/// <summary>
	/// Changes the changeable part, whether it's weapon, arms, legs or battery.
	/// </summary>
	/// <param name="part">Part.</param>
	public ChangeablePart ChangeChangeablePart(ChangeablePart part)
	{
		if (part == null) 
		{
			return null;
		}
		if (part is Weapon) 
		{
			return ChangeMainWeapon((Weapon)part);
		}
		else if (part is Arms)
		{
			return ChangeArms((Arms)part); 
		}
		else if (part is Legs)
		{
			return ChangeLegs((Legs)part);
		}
		else if (part is Battery)
		{
			return ChangeBattery ((Battery)part);
		}
		return null;
	}
	public void AddSecondWeapon(Weapon weapon) 
	{
				SetWeapon(false, offWeapLoc, weapon);
		gui.SetShadowWeapon(secondWeapon, GetPlayerInventory().GetLocator(8).childCount < 1 ? GetPlayerInventory().GetLocator(8) : GetPlayerInventory().GetLocator(9));
	}

	/// <summary>
	/// Changes the main weapon.
	/// </summary>
	/// <returns>The main weapon.</returns>
	/// <param name="weapon">Weapon.</param>
	public Weapon ChangeMainWeapon(Weapon weapon)
	{
		if (weapon == null)
		{
			return null;
		}
		if (weapon == mainWeapon)
		{
			return null;
		}
		// This is a non-short-circuit `&`. With a main weapon and an empty off-hand, the new
		// weapon goes to the off-hand and the main one is kept.
		if (secondWeapon == null & mainWeapon != null) 
		{
			AddSecondWeapon(weapon);
			return null;
		}
		Debug.Log("Changing main weapon");
		// The new weapon's damage is added here; DropMainWeapon takes the old weapon's off.
		ChangeDamage(0, weapon.Damage);
		Weapon formerWeapon = mainWeapon;                      
		DropMainWeapon();
		SetWeapon (true, mainWeapLoc, weapon);
		// The shadow goes to locator 8 if it is empty, otherwise to locator 9.
		gui.SetShadowWeapon(mainWeapon, GetPlayerInventory().GetLocator(8).childCount < 1 ? GetPlayerInventory().GetLocator(8) : GetPlayerInventory().GetLocator(9), Weapon.SCALE);
		return formerWeapon;
	}

	private void ChangeDamage(float previousDamage, float newDamage)
	{
		Damage -= previousDamage;
		Damage += newDamage;
	}

	public void DropMainWeapon()
	{
		if (mainWeapon == null )
		{
			return;
		}
		mainWeapon.gameObject.GetComponent<InteractiveChangeablePart>().enabled = true;
		mainWeapon.transform.position = transform.position + transform.forward * 2 + new Vector3(0,0.5f,0);
		mainWeapon.transform.parent = null;
		gui.DropShadowWeapon(mainWeapon, true);
		Damage -= mainWeapon.Damage;
		mainWeapon = null;
	}

	public void SwitchWeapons() 
	{
		// Damage is moved from the main weapon to the off-hand weapon before the two fields are
		// swapped. A missing weapon counts as 0.
		ChangeDamage(mainWeapon == null ? 0 : mainWeapon.Damage, secondWeapon == null ? 0 : secondWeapon.Damage);
		gui.RescaleShadowWeapons(mainWeapon, secondWeapon);
		Weapon tmp = mainWeapon;
		mainWeapon = secondWeapon;
		secondWeapon = tmp;
	}

	//	swaps materials between two meshes, for change
	private void SwitchMaterialsAndMeshes(SkinnedMeshRenderer original, SkinnedMeshRenderer current) 
	{
		Mesh tmp = original.sharedMesh;
		original.sharedMesh = current.sharedMesh;
		current.sharedMesh = tmp;

		Material[] tmpMat = original.materials;
		original.materials = current.materials;
		current.materials = tmpMat;
	}

	/// <summary>
	/// Changes the arms.
	/// </summary>
	/// <returns>The arms.</returns>
	/// <param name="arms">Arms.</param>
	public Arms ChangeArms(Arms arms)
	{
		if (arms == null) {
			Debug.LogError ("Attempt to attach invisible and untouchable arms.");
			return null;
		}
		// The old part's bonuses are removed before the swap and the new ones added after it.
		// Removing them afterwards would subtract the wrong values.
		if (this.arms != null) {
			MaxHealth -= this.arms.Endurance;
			Damage -= this.arms.Strength;
		}
		Arms previousArms = this.arms;
		float consumption = previousArms.Consumption, endurance = previousArms.Endurance, strength = previousArms.Strength;
		
		// The part data is swapped between the equipped object and the incoming one. The equipped
		// object stays in place and the incoming object ends up holding the old stats, read above
		// because Set overwrites them.
		this.arms.Set(arms);
		arms.Consumption = consumption;
		arms.Endurance = endurance;
		arms.Strength = strength;
		
		MaxHealth += this.arms.Endurance;
		Damage += this.arms.Strength;
		
		// The meshes and materials are swapped too, so the equipped object looks like the new part
		// and the returned object looks like the old one.
		SwitchMaterialsAndMeshes(
			previousArms.gameObject.GetComponentInChildren<SkinnedMeshRenderer>(), 
			arms.gameObject.GetComponentInChildren<SkinnedMeshRenderer>()
			);
		return previousArms;
	}

	/// <summary>
	/// Changes the legs.
	/// </summary>
	/// <returns>The legs.</returns>
	/// <param name="legs">Legs.</param>
	public Legs ChangeLegs(Legs legs)
	{
		if (legs == null) {
			Debug.LogError ("Attempt to attach invisible and untouchable legs.");
			return null;
		}
		if (this.legs == legs) {
			return null;
		}
		if (this.legs != null) {
			MaxHealth -= this.legs.Endurance;
			MovementSpeed -= this.legs.Speed;
		}
		Legs previousLegs = this.legs;
		float consumption = previousLegs.Consumption, endurance = previousLegs.Endurance, speed = previousLegs.Speed;
		this.legs.Set(legs);
		legs.Consumption = consumption;
		legs.Endurance = endurance;
		legs.Speed = speed;
		
		MaxHealth += this.legs.Endurance;
		MovementSpeed += this.legs.Speed;

		this.SwitchMaterialsAndMeshes(
			previousLegs.gameObject.GetComponentInChildren<SkinnedMeshRenderer>(), 
			legs.gameObject.GetComponentInChildren<SkinnedMeshRenderer>()
			);
		return previousLegs;
	}

	//	swaps materials between two meshes, for change
	private void SwitchMaterialsAndMeshes(Battery original, Battery current) 
	{
		MeshFilter originalFilter = original.gameObject.GetComponent<MeshFilter>();
		MeshFilter currentFilter = current.gameObject.GetComponent<MeshFilter>();
		Mesh tmp = originalFilter.mesh;
		originalFilter.mesh = currentFilter.mesh;
		currentFilter.mesh = tmp;

		Material[] tmpMat = original.gameObject.GetComponent<Renderer>().materials;
		original.gameObject.GetComponent<Renderer>().materials = current.gameObject.GetComponent<Renderer>().materials;
		current.gameObject.GetComponent<Renderer>().materials = tmpMat;
	}

	/// <summary>
	/// Changes the battery.
	/// </summary>
	/// <returns>The battery.</returns>
	/// <param name="battery">Battery.</param>
	public Battery ChangeBattery(Battery battery)
	{
		if (battery == null) {
			Debug.LogError("Attempt to attach invisible and untouchable battery.");
			return null;
		}
		if (this.battery == battery) {
			return null;
		}

		Debug.Log("Changing battery");
		if (this.battery != null) {
			// Only current Energy is adjusted, not MaxEnergy. For example, going from Endurance 50
			// to 80 adds 30 energy.
			Energy -= this.battery.Endurance;
		}
		Battery previousBattery = this.battery;
		float consumption = previousBattery.Consumption, endurance = previousBattery.Endurance;
		this.battery.Set(battery);
		battery.Consumption = consumption;
		battery.Endurance = endurance;
		
		SwitchMaterialsAndMeshes(previousBattery, battery);
		
		Energy += this.battery.Endurance;
		return previousBattery;
	}
	#endregion

	/// <summary>
	/// Substracts the energy.
	/// </summary>
	/// <returns>The remaining energy.</returns>
	/// <param name="movMag">Mov mag.</param>
	public float SubstractEnergy(float movMag){
		// The drain is the movement magnitude plus one unit per second, and the result is clamped
		// at 0.
		Energy -= movMag*1 + Time.deltaTime*1f;
		if (Energy <= 0) {
			Energy = 0f;
		}
		return Energy;
	}

	/// <summary>
	/// Does the weak damage.
	/// </summary>
	/// <returns><c>true</c>, if weak damage was done, <c>false</c> otherwise.</returns>
	/// <param name="enemy">Enemy.</param>
	public bool DoWeakDamage(Unit enemy, int modifier){
		sounds.clip = weakAttack;
		sounds.Play();
		// The combo count adds 15 per step after the first. For example, Damage 20 gives 20, 35
		// and 50 for counts 1, 2 and 3.
		return enemy.TakeDamage(this, (modifier - 1) * 15 + Damage);
	}

	public void SubstractAttackEnergy(float eConsumption){
		// The result is not clamped, so Energy can go negative here.
		Energy -= mainWeapon.Consumption;
		Energy -= eConsumption;
	}

	/// <summary>
	/// Does the strong damage.
	/// </summary>
	/// <returns><c>true</c>, if strong damage was done, <c>false</c> otherwise.</returns>
	/// <param name="enemy">Enemy.</param>
	/// <param name="modifier">Modifier.</param>
	public bool DoStrongDamage(Unit enemy, float modifier)
	{
		sounds.clip = strongAttack;
		sounds.Play();
		return enemy.TakeDamage (this, modifier * Damage);
	}

	/// <summary>
	/// Adds to the current energy.
	/// </summary>
	/// <param name="time">Time.</param>
	public void AddEnergy (float time) 
	{
		float energyToAdd = GetDynamo().CollectGeneratedEnergy(time);
		Energy += energyToAdd;
		if (Energy > MaxEnergy) {
			Energy = MaxEnergy;
		}
	}

	#region Player item holding

	IEnumerator PickUp (Transform o) {
		gameObject.GetComponent<Animator> ().SetBool ("Pick", true);
		// The object is attached only after the 0.5 s pick animation, so `carrying` stays null
		// until then.
		yield return new WaitForSeconds (0.5f);
		gameObject.GetComponent<Animator> ().SetBool ("Pick", false);
		gameObject.GetComponent<PlayerController> ().holdingObject = true;
		o.rotation = carryLocation.rotation;
		o.position = carryLocation.position;
		o.parent = carryLocation;
		this.carrying = o;
	}

	/// <summary>
	/// Takes the object in arms
	/// </summary>
	/// <param name="o">O.</param>
	public void TakeInArms (Transform o) 
	{
		combatSystem.SetRelaxed();
		gameObject.GetComponent<Animator> ().SetInteger ("Attack", 0);
		StartCoroutine ("PickUp", o);
	}

	/// <summary>
	/// Puts the object down
	/// </summary>
	public Transform PutDown () 
	{
		Transform formerlyCarrying = carrying;
		if (carrying != null) {
			carrying.parent = null;
			Vector3 down = carryLocation.position;
			// The object is dropped one unit below the carry point and one unit in front of the
			// player.
			down.y --;
			down += gameObject.transform.forward;
			carrying.position = down;
			gameObject.GetComponent<PlayerController>().holdingObject = false;
			carrying = null;
		}
		return formerlyCarrying;
	}
	public Transform carryLocation;
	public Transform carrying;

	#endregion
	/// <summary>
	/// Determines whether this instance has part the specified part.
	/// </summary>
	/// <returns><c>true</c> if this instance has part the specified part; otherwise, <c>false</c>.</returns>
	/// <param name="part">Part.</param>
	public bool HasPart(ChangeablePart part) {
		if (part == null) {
			return false;
		}
		if (part is Weapon) {
			return mainWeapon == part || secondWeapon == part;
		}
		else if (part is Arms) {
			return arms == part;
		}
		else if (part is Legs) {
			return legs == part;
		}
		else if (part is Battery) {
			return battery == part;
		}
		return false;
	}

	public GameObject ragdollPrefab;
	public AudioSource sounds;
	public AudioClip weakAttack;
	public AudioClip strongAttack;
}
