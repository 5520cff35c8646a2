/*
 * Shows and voices a 3, 2, 1, GO countdown on a TextMesh, one step per method call. Say3 must come
 * first because it unhides the text, and SayGo destroys the object three seconds later.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {

	private AudioSource _as;
	/// <summary>
	/// The clips are indexed by the number spoken, with index 0 holding the GO clip, so at least
	/// four entries are needed.
	/// </summary>
	[SerializeField]
	private AudioClip[] _clips;
	
	private TextMesh _textMesh;
	private MeshRenderer _meshRenderer;	

	// Use this for initialization
	void Start () {
		_as = GetComponent<AudioSource>();
		_textMesh = GetComponent<TextMesh>();
		_meshRenderer = GetComponent<MeshRenderer>();
		_meshRenderer.enabled = false;

	}
	
	public void Say3(){
		_meshRenderer.enabled = true;
		_textMesh.text = "3";
		_as.clip = _clips[3];
		_as.Play();
	}

	public void Say2(){
		_textMesh.text = "2";
		_as.clip = _clips[2];
		_as.Play();
	}

	public void Say1(){
		_textMesh.text = "1";
		_as.clip = _clips[1];
		_as.Play();
	}

	public void SayGo(){
		_textMesh.text = "GO!";
		_as.clip = _clips[0];
		_as.Play();

		Invoke("DeleteSelf", 3);
	}

	private void DeleteSelf(){
		Destroy(gameObject);

	}


}
