/// <summary>
/// On interaction it runs the base handling, then makes its own Unit die, passing the interactor to
/// Die.
/// </summary>
public class DieOnInteractNpc : InteractiveNpc {

	public override void Interact(Unit unit) {
		
		base.Interact (unit);
		GetComponent<Unit> ().Die (unit);
	}
}
