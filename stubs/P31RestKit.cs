// Stand-in for the P31RestKit plugin: the namespace that GameCenterManager names; nothing of it is used.
namespace P31RestKit
{
}
