/*
 * Selects a plist format: detected automatically, binary or XML.
 */
namespace PlistCS {
	public enum plistType {
		Auto,
		Binary,
		Xml,
	}
}
