/// <summary>
/// Names the five courses a meal or a stove can carry; the race stove uses Main.
/// </summary>
public enum Courses {
    Appetizer,
    Fish,
    Main,
    CheeseSalad,
    Dessert
}
