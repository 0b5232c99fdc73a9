/// <summary>
/// Units ValueDialog converts to and from pixels; Other gets no conversion there.
/// </summary>
public enum MeasureUnit {
    Pixels,
    Inches,
    Centimeters,
    Picas,
    Other
}
