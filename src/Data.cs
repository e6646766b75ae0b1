/*
 * Saves a subclass of Data<T> as encrypted JSON under Application.persistentDataPath and loads it
 * back. Save writes to a temp_ file first and only then copies it over the main file, so an
 * interrupted write leaves the previous main file intact. Load decrypts both files and returns
 * whichever carries the later Save_Time, or the current object when neither can be read. SaveLock
 * and LoadLock stop each call from re-entering itself.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The self-referencing constraint lets Load return the concrete subclass, and JsonUtility also
/// serializes that subclass's serializable fields.
/// </summary>
[Serializable]
public abstract class Data<T> where T: Data<T> {

	[HideInInspector]
	[SerializeField] private long Save_Time_Binary;
	/// <summary>
	/// File name relative to persistentDataPath. The backup uses the same name with a prefix:
	/// save.dat gives temp_save.dat.
	/// </summary>
	public abstract string SAVE_FILE { get; }
	[NonSerialized]public DateTime Save_Time = DateTime.MinValue;
	/// <summary>
	/// Save and every load path pass this same key to the helper.
	/// </summary>
	private const string JSON_ENCRYPTED_KEY = "YOUR_JSON_ENCRYPTION_KEY";

	[HideInInspector]
	[SerializeField] public bool Saveable = true;

	[HideInInspector]
	[SerializeField] public bool FirstSave = false;

	/// <summary>
	/// Prevents saving while already saving
	/// </summary>
	[NonSerialized]
	private bool SaveLock = false;
	/// <summary>
	/// Prevents loading while already loading
	/// </summary>
	[NonSerialized]
	private bool LoadLock = false;

	public Data() {
		Saveable = true;
		FirstSave = false;
	}
	public Data(Data<T> d) {
		Saveable = d.Saveable;
		FirstSave = d.FirstSave;
	}

	/// <summary>
	/// FirstSave keeps its field default of false here.
	/// </summary>
	public Data(bool saveable) {
		Saveable = saveable;
	}

	/// <summary>
	/// Returns a new object instead of filling this one, so callers must use the result. A
	/// re-entrant call returns this unchanged.
	/// </summary>
	public T Load() {
		T obj = null;
		T obj_temp = null;

		if (LoadLock) { return this as T; }

		LoadLock = true;

		string filename = Path.Combine(Application.persistentDataPath, SAVE_FILE);
		string filename_temp = Path.Combine(Application.persistentDataPath, "temp_" + SAVE_FILE);
		#region Principal
		if (File.Exists(filename)) {
			try {
				using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read)) {
					try {
						string json = string.Empty;

						byte[] strtemp = new byte[fileStream.Length];
						int numBytesToRead = (int)fileStream.Length;
						int numBytesRead = 0;
						// The loop advances the offset by each chunk read. If the stream ends
						// early, the rest of the buffer stays zero.
						while (numBytesToRead > 0) {
							// Read may return anything from 0 to numBytesToRead.
							int n = fileStream.Read(strtemp, numBytesRead, numBytesToRead);
							// Break when the end of the file is reached.
							if (n == 0)
								break;
							numBytesRead += n;
							numBytesToRead -= n;
						}
						numBytesToRead = strtemp.Length;

						Rijndael rd_helper = new Rijndael();
						json = rd_helper.Decrypt(strtemp, JSON_ENCRYPTED_KEY);

						obj = JsonUtility.FromJson<T>(json);
						obj.Save_Time = DateTime.FromBinary(obj.Save_Time_Binary);
					} catch (Exception e) {
						Trace.LogError("DATA: Load Failed!, reason: " + e.Message);
						obj = null;
					}

					if (fileStream != null) fileStream.Close();
				}
			} catch (Exception ex) { Trace.Log("Carga Fallado: " + ex.Message); }
		}
		#endregion
		#region Temporal
		if (File.Exists(filename_temp)) {
			try {
				using (FileStream fileStream = new FileStream(filename_temp, FileMode.Open, FileAccess.Read, FileShare.Read)) {
					try {
						string json = string.Empty;

						byte[] strtemp = new byte[fileStream.Length];
						int numBytesToRead = (int)fileStream.Length;
						int numBytesRead = 0;
						while (numBytesToRead > 0) {
							// Read may return anything from 0 to numBytesToRead.
							int n = fileStream.Read(strtemp, numBytesRead, numBytesToRead);
							// Break when the end of the file is reached.
							if (n == 0)
								break;
							numBytesRead += n;
							numBytesToRead -= n;
						}
						numBytesToRead = strtemp.Length;

						Rijndael rd_helper = new Rijndael();
						json = rd_helper.Decrypt(strtemp, JSON_ENCRYPTED_KEY);

						obj_temp = JsonUtility.FromJson<T>(json);
						obj_temp.Save_Time = DateTime.FromBinary(obj_temp.Save_Time_Binary);
					} catch (Exception e) {
						Trace.LogError("DATA: Load Failed!, reason: " + e.Message);
						obj_temp = null;
					}

					if (fileStream != null) fileStream.Close();
				}
			} catch (Exception ex) { Trace.Log("Carga de TEMP Fallado: " + ex.Message); }
		}
		#endregion

		LoadLock = false;

		// Equal times go to the main file, and after a successful Save both copies hold the same
		// time. For example, if main was saved at 10:00 and temp at 10:05 after a failed copy,
		// temp is returned.
		if (obj == null && obj_temp == null) {
			return this as T;
		} else if (obj == null && obj_temp != null) {
			return obj_temp;
		} else if (obj != null && obj_temp == null) {
			return obj;
		} else {
			//Ambos estan hechos
			if (obj.Save_Time >= obj_temp.Save_Time) {
				return obj;
			}
			return obj_temp;
		}
	}

	/// <summary>
	/// Errors from the FileStream constructor escape the try and reach the caller. Decrypt or parse
	/// errors give null.
	/// </summary>
	T LoadFrom(string filename) {
		T obj = null;
		using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
			try {
				string json = string.Empty;

				byte[] strtemp = new byte[fileStream.Length];
				int numBytesToRead = (int)fileStream.Length;
				int numBytesRead = 0;
				while (numBytesToRead > 0) {
					// Read may return anything from 0 to numBytesToRead.
					int n = fileStream.Read(strtemp, numBytesRead, numBytesToRead);
					// Break when the end of the file is reached.
					if (n == 0)
						break;
					numBytesRead += n;
					numBytesToRead -= n;
				}
				numBytesToRead = strtemp.Length;

				Rijndael rd_helper = new Rijndael();
				json = rd_helper.Decrypt(strtemp, JSON_ENCRYPTED_KEY);

				obj = JsonUtility.FromJson<T>(json);
				obj.Save_Time = DateTime.FromBinary(obj.Save_Time_Binary);
			} catch (Exception e) {
				Trace.LogError("DATA: Load Failed!, reason: " + e.Message);
				obj = null;
			}

			if (fileStream != null) fileStream.Close();
		}

		return obj;
	}

	/// <summary>
	/// Unlike LoadFrom, this leaves Save_Time at DateTime.MinValue. A decrypt failure returns null,
	/// and a parse failure leaves obj null.
	/// </summary>
	T LoadFrom_old(string filename) {
		T obj = null;
		bool Fail = false;
		string json = string.Empty;
		try {
			Rijndael rd_helper = new Rijndael();
			byte[] fromFile = File.ReadAllBytes(filename);
			json = rd_helper.Decrypt(fromFile, JSON_ENCRYPTED_KEY);
		} catch (Exception ex) {
			Trace.LogError("LoadFailed: Decrypting: " + ex.Message + " @ -> " + filename);
			Fail = true;
		}
		if (!Fail) {
			try {
				obj = JsonUtility.FromJson<T>(json);
			} catch (Exception ex) {
				Trace.Log("FailedFailed: CastFromJson: " + ex.Message);
				Fail = true;
			}
		} else { return null; }

		return obj;
	}

	public void Save() {
		if (SaveLock) return; //Prevent multiple saving threads
		if (!Saveable) return; //Can't save your own data?

		// The time is set before ToJson, so the written JSON carries it.
		Save_Time = DateTime.Now;
		Save_Time_Binary = Save_Time.ToBinary();
		SaveLock = true;
		FirstSave = true;
		string obj = JsonUtility.ToJson(this as T);


		bool Fail = false;
		#region Temporal
		string filename_temp = Path.Combine(Application.persistentDataPath, "temp_" + SAVE_FILE);
		// FileMode.Create truncates any older temp file before writing. A temp file that can't be
		// opened fails the save like a failed write, so SaveLock is still cleared below.
		FileStream fileStream = null;
		try {
			fileStream = new FileStream(filename_temp, FileMode.Create);
			Rijndael rd_helper = new Rijndael();
			if (rd_helper != null) {
				byte[] res = rd_helper.Encrypt(obj, JSON_ENCRYPTED_KEY);
				if (res != null) {
					fileStream.Write(res, 0, res.Length);
				}
			}
		} catch (Exception e) {
			Fail = true;
			Trace.LogError("DATA: Save Failed!, reason: " + e.Message);

		} finally {
			if (fileStream != null) fileStream.Close();
		}
		#endregion
		#region Principal
		// The main file is replaced only by a fully written temp file. If the copy fails, the temp
		// copy stays newer and Load picks it by Save_Time.
		if (!Fail) {
			try {
				string filename = Path.Combine(Application.persistentDataPath, SAVE_FILE);
				if (File.Exists(filename_temp)) {
					File.Copy(filename_temp, filename, true);
				}
			} catch {
				Trace.LogError("Error al Guardar: Error en la COPIA final");
				//La copia dio problemas
			}
		}
		#endregion
		SaveLock = false;
	}

	/// <summary>
	/// True only when both files exist, both decode, and the temp time is strictly later. Any
	/// failure gives false.
	/// </summary>
	bool CheckTempIsNewer(string filename, string filename_temp) {
		if (!File.Exists(filename) || !File.Exists(filename_temp)) {
			return false;
		}

		T d_temp = null;
		try {
			d_temp = LoadFrom(filename_temp);
		} catch { return false; }

		T d = null;
		try {
			d = LoadFrom(filename);
		} catch { return false; }

		if (d_temp == null || d == null) {
			return false;
		} else {
			return d_temp.Save_Time > d.Save_Time;
		}
	}
}
