// Stand-in for LeanTween, the tween library: only LTDescr, the tween description, which the scripts
// name as a field type and never use.
public class LTDescr { }
