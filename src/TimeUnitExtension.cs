/// <summary>
/// Maps each TimeUnit to a short label such as "MS" or "H"; values other than the seven listed give
/// an empty string.
/// </summary>
static class TimeUnitExtension
{
    public static string GetAbb(this TimeUnit unit)
    {
	    switch(unit)
	    {
		    case TimeUnit.NANOSECONDS: return "NS";
		    case TimeUnit.MICROSECONDS: return "μS";
		    case TimeUnit.MILISECONDS: return  "MS";
		    case TimeUnit.SECONDS: return  "S";
		    case TimeUnit.MINUTES: return  "M";
		    case TimeUnit.HOURS: return  "H";
		    case TimeUnit.DAYS: return  "D";
	    }
	
	    return string.Empty;
    }
}
