// Stand-in for Stan's Assets' Mobile Native Popups: the rate dialog's result.
public enum MNDialogResult { RATED, REMIND, DECLINED }
