// Stand-in for the sprite data library that vp_FPSShooterDual names only in a using line: the namespace, with no members in use.
namespace EL_SpriteDataLib
{
}
