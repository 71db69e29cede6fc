/*
 * Start asks SavWave, on the object named Camera, for the memory card path and lists the Music
 * folder there. LoadFileSystem clears the previous elements under LAFS_slider_Anchor. It then adds
 * a ".." entry for the parent folder, then the sorted subfolders, then the sorted WAV files, each
 * through LAFS_SliderSystem.AddElement. LoadAudioFile fetches a file by coroutine into
 * AUDIO_SOURCE.
 */
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Lists a folder's subfolders and WAV files in LAFS_Panel, starting with the folder where SavWave
/// saves the recordings, and loads a tapped file into AUDIO_SOURCE.
/// </summary>
public class LAFS_MainScr : MonoBehaviour {

	void Start () {
		LoadFileSystem(GameObject.Find("Camera").GetComponent<SavWave>().GetAndroidMemoryCardPath() + "Music");
	}

	public void LoadFileSystem(string path){
		LAFS_SliderSystem list = transform.FindChild("LAFS_Panel").GetComponent<LAFS_SliderSystem>();
		Transform anchor = list.transform.FindChild("LAFS_slider_Anchor");
		// Each child is detached before Destroy, because Destroy takes effect only at the end of
		// the frame. Without the detach, childCount would not drop and this loop would never end.
		while (anchor.childCount > 0) {
			GameObject old = anchor.GetChild(0).gameObject;
			old.transform.parent = null;
			Destroy(old);
		}
		DirectoryInfo folder = new DirectoryInfo(path);
		// A drive's root has no parent, so it gets no ".." entry.
		if (folder.Parent != null) {
			AddElement(list, folder.Parent.FullName, "..", "folder", true);
		}
		string[] folders = Directory.GetDirectories(folder.FullName);
		string[] files = Directory.GetFiles(folder.FullName, "*.wav");
		// Sorting fixes the list order instead of leaving it to the order the file system returns.
		System.Array.Sort(folders);
		System.Array.Sort(files);
		foreach (string sub in folders) {
			AddElement(list, sub, Path.GetFileName(sub), "folder", true);
		}
		foreach (string file in files) {
			AddElement(list, file, Path.GetFileName(file), "wav", false);
		}
	}

	void AddElement(LAFS_SliderSystem list, string path, string name, string type, bool isFolder){
		GameObject element = list.AddElement();
		element.GetComponent<LAFS_slider_element>().SetPath(path, name, type, isFolder);
		element.SetActive(true);
	}

	public void LoadAudioFile(string path){
		StartCoroutine(LoadClip(path));
	}

	IEnumerator LoadClip(string path){
		WWW www = new WWW("file://" + path);
		// Yielding the WWW resumes the coroutine only once the file has loaded, so the clip is
		// read from complete data.
		yield return www;
		// false asks for a 2D clip rather than a 3D one.
		GameObject.Find("AUDIO_SOURCE").GetComponent<AudioSource>().clip = www.GetAudioClip(false);
	}
}
