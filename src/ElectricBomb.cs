using UnityEngine;

// a bomb that an electric hit charges
public class ElectricBomb : MonoBehaviour {
	
	public bool Charged;
	
	public void Charge () {
		Charged = true;
	}
}
