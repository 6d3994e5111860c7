using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Wraps BinaryFormatter file I/O. Loads return default(T) when the file is absent, which is null
/// for reference types and zero values for structs, so callers must handle that result.
/// </summary>
public static class DataPrefs
{
    /**
	 * The Save function creates a file with the given path and add the given data in.
	 * It works if the data is serializable.
	 * */
	public static void Save(string path, object data)
    {
        BinaryFormatter formatter = new BinaryFormatter();
		using (FileStream file = new FileStream(path, FileMode.OpenOrCreate))
        {
            formatter.Serialize(file, data);
        }
    }

    /**
	 * Load function reads from file with the given path and
	 * returns the data of typeof T.
	 * I works if the data was serializable before save,
	 * but can not retrieve unity datatypes.
	 * */
	public static T Load<T>(string path)
    {
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
			using (FileStream file = new FileStream(path, FileMode.Open))
            {
                // Nothing is caught here, so I/O and deserialization errors reach the caller, and
                // a stored object that is not a T throws InvalidCastException.
                return (T)formatter.Deserialize(file);
            }
        }

        return default(T);
    }

    /**
	 * The SaveWithUnityData function uses surrogates to convert unity
	 * datatypes to serializable datatypes
	 * */
	public static void SaveWithUnityData(string path, object data)
    {
		// Initialize BinaryFormatter
		BinaryFormatter formatter = new BinaryFormatter();

		// Assign declared surrogates to datatypes,
		// creating a selector instance for Vector3, Vector2 and Quaternion objects.
		SurrogateSelector selector = new SurrogateSelector();
        // Load must register the same surrogates as Save, or a file holding Vector3, Vector2 or
        // Quaternion values cannot be rebuilt. StreamingContextStates.All makes them apply
        // whatever context the formatter uses.
        selector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), new SurrogateVector3());
        selector.AddSurrogate(typeof(Vector2), new StreamingContext(StreamingContextStates.All), new SurrogateVector2());
        selector.AddSurrogate(typeof(Quaternion), new StreamingContext(StreamingContextStates.All), new SurrogateQuaternion());
        formatter.SurrogateSelector = selector;

        // Failures are only logged here, so the caller cannot tell whether the write succeeded.
        try
        {
            using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate))
            {
                formatter.Serialize(stream, data);
            }
        }
        catch(Exception e)
        {
            Debug.LogError("Error: " + e);
        }
	}

	/**
	 * The LoadWithUnityData function uses surrogates to convert
     * serializable datatypes to unity datatypes
	 * */
	public static T LoadWithUnityData<T>(string path)
    {
        // Initialize BinaryFormatter
        BinaryFormatter formatter = new BinaryFormatter();

		// Assign declared surrogates to datatypes,
		// creating a selector instance for Vector3, Vector2 and Quaternion objects.
		SurrogateSelector selector = new SurrogateSelector();
        selector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), new SurrogateVector3());
        selector.AddSurrogate(typeof(Vector2), new StreamingContext(StreamingContextStates.All), new SurrogateVector2());
        selector.AddSurrogate(typeof(Quaternion), new StreamingContext(StreamingContextStates.All), new SurrogateQuaternion());
        formatter.SurrogateSelector = selector;

        // A missing file and a failed read both give default(T), so a null result does not say
        // which of the two happened.
        if (File.Exists(path))
        {
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open))
                {
                    return (T) formatter.Deserialize(stream);
                }
            }
            catch(Exception e)
            {
                Debug.LogError("Error: " + e);
                return default(T);
            }
        }

        return default(T);
	}

    /**
	 * Overloaded Save function lets a Surrogate class to be
     * given as parameter
	 * */
	public static void Save<T, S>(string path, object data, S surrogate) where S : ISerializationSurrogate
    {
        // Initialize BinaryFormatter
        BinaryFormatter formatter = new BinaryFormatter();

        // Assign declared surrogates to given datatype
        SurrogateSelector selector = new SurrogateSelector();
        // Only type T gets a surrogate, and T may be any type inside the data graph. The matching
        // Load overload needs the same T and an equivalent surrogate.
        selector.AddSurrogate(typeof(T), new StreamingContext(StreamingContextStates.All), surrogate);
        formatter.SurrogateSelector = selector;

        using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate))
        {
            formatter.Serialize(stream, data);
        }
	}

	/**
	 * Overloaded Load function lets a Surrogate class to be given
	 * as parameter
	 * */
	public static T Load<T, S>(string path, S surrogate) where S : ISerializationSurrogate
    {
        // Initialize BinaryFormatter
        BinaryFormatter formatter = new BinaryFormatter();

        // Assign declared surrogates to given datatype
        SurrogateSelector selector = new SurrogateSelector();
        selector.AddSurrogate(typeof(T), new StreamingContext(StreamingContextStates.All), surrogate);
        formatter.SurrogateSelector = selector;

		if (File.Exists(path))
        {
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                return (T) formatter.Deserialize(stream);
            }
        }

        return default(T);
	}

    /**
	 * Load from a given text asset without a need for a path.
	 * I works if the data was serializable before save,
	 * but can not retrieve unity datatypes.
	 * */
	public static T Load<T, A>(A asset) where A : TextAsset
    {
        BinaryFormatter formatter = new BinaryFormatter();
        // This reads the asset's raw bytes, so the asset must hold BinaryFormatter output rather
        // than text. A null asset throws before anything is read.
        using (MemoryStream stream = new MemoryStream(asset.bytes))
        {
            return (T) formatter.Deserialize(stream);
        }
    }
}
