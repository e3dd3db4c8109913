// Stands for the module's missing native side: the native base record CMObject that every
// SConfigStore record starts with. The code uses none of its fields, so it declares none.
internal unsafe struct CMObject
{
}
