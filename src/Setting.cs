// one setting read from settings.xml
public class Setting {
	public string id;
	public float value;
	// the default, that a reset returns to
	public float orig;
}
