// The objectType field of MeshToJelly; no member is read.
public enum EObjectType {
}
