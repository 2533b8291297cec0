/*
 * Five languages with explicit values 0 to 4, named in their own scripts.
 */
using SE3D;
public enum LanguageType
{
    简体中文 = 0,
    日本語 = 1,
    韩国语 = 2,
    繁體中文 = 3,
    English = 4,
}
