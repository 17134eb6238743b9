/// <summary>
/// An object that writes itself to and reads itself from the game's own save code.
/// </summary>
public interface IGJSerializable {
	void FromGJCode(string gjcode);
	string ToGJCode();
	void OnDeserialize();
}
