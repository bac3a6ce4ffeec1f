/*
 * Holds locale code constants and a process-wide current locale. LocaleContextHolder returns the
 * locale last given to SetLocale when it has text, and otherwise a settable default that starts as
 * simplified Chinese. MessageSourceAccessor looks up messages in a StaticMessageSource with its
 * own fixed locale. When built without a locale, it asks the holder for the current one on each
 * call.
 */
using UnityEngine;

public class Locale
{
    public static readonly string SIMPLIFIED_CHINESE  = "zh_CN";
    public static readonly string TRADITIONAL_CHINESE = "zh_TW";

    public static readonly string CHINESE = "zh";
    public static readonly string FRENCH  = "fr";
    public static readonly string ENGLISH = "en";
    public static readonly string JAPANESE = "ja";
}

public class LocaleContextHolder
{
    /// <summary>
    /// setDefaultLocale stores its argument unchecked, so a null or blank default is returned as
    /// given.
    /// </summary>
    private static string _DEFAULT_LOCALE = Locale.SIMPLIFIED_CHINESE;


    /// <summary>
    /// Set default locale
    /// </summary>
    /// <param name="locale"></param>
    public static void setDefaultLocale(string locale)
    {
        _DEFAULT_LOCALE = locale;
    }


    private class LocaleContext
    {
        private string _locale;
        public string Locale { get { return _locale; } }

        public LocaleContext(string locale)
        {
            _locale = locale;
        }
    }
       

    /// <summary>
    /// Static, so one current locale is shared by every caller and thread.
    /// </summary>
    private static LocaleContext _context;

    public static string GetLocale()
    {
        LocaleContext internalContext = _context;
        if (internalContext != null && StringUtils.HasText(internalContext.Locale))
        {
            return internalContext.Locale;
        }
        else
        {
            return _DEFAULT_LOCALE;
        }
    }

    public static void SetLocale(string locale)
    {
        // Null, empty or whitespace-only input is ignored, and the previous locale stays in
        // effect.
        if (StringUtils.HasText(locale))
        {
            _context = new LocaleContext(locale);
        }
    }
}

public class MessageSourceAccessor
{
    private StaticMessageSource _messageSource;
    private string _locale;

    public MessageSourceAccessor(StaticMessageSource messageSource, string locale=null)
    {
        this._messageSource = messageSource;
        this._locale = locale;
    }
        

    public string GetMessage(string code, params object[] args)
    {
        string locale = _locale;
        // Only null defers to the holder; an empty string given to the constructor is passed on as
        // the locale.
        if (locale == null)
        {
            locale = LocaleContextHolder.GetLocale();
        }
        return _messageSource.GetMessage(code, args, locale);
    }
}
