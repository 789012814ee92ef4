using UnityEngine;

public class CargoCheck : MonoBehaviour {
	/// <summary>
	/// Static, so every instance shares it and this class never resets it. Once false, later ground
	/// hits no longer fail the level.
	/// </summary>
	public static bool cargoCheck = true;

	/// <summary>
	/// Kasa-zemin çarpışması burada kontrol ediliyor.
	/// </summary>
	/// <param name="collision">Collision.</param>
	void OnCollisionEnter(Collision collision) {
		foreach (ContactPoint contact in collision.contacts) {
			Debug.DrawRay(contact.point, contact.normal, Color.cyan);
		}

		//hızı 2 den fazla ve yere çarparsa (hafif sarsıntılar için)
		if (collision.relativeVelocity.magnitude > 2 && collision.gameObject.tag == "zemin" && cargoCheck) {
			//kasa düştü sesi
			audio.Play();
			//kasa düştü olma kontrol 
			cargoCheck = false;
			//açıklama yazısı
			GManager.instance.dialogAciklama = "!!! Level Failed !!! \n Cargo fell down from the chassis. Try Again.";
			//bölüm tekrarla
			GManager.instance.levelFailed = true;
		}
	}
}
