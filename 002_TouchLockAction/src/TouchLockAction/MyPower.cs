namespace TouchLockAction
{
}
