/// <summary>
/// Twenty-four values numbered by declaration order, ParkingCars 0 to TokenInVersion102 23;
/// WrongDateAndToken sits between TokenInVersion100 and TokenInVersion101 as 21.
/// </summary>
public enum Problem {
    ParkingCars, Token, Ranking, CheckInternetConnection,
    TokenInVersion80, TokenInVersion81, TokenInVersion82, TokenInVersion83, TokenInVersion86, TokenInVersion87,
    TokenInVersion88, TokenInVersion89, TokenInVersion91, TokenInVersion92, TokenInVersion93, TokenInVersion94,
    TokenInVersion95, TokenInVersion96, TokenInVersion98, TokenInVersion99, TokenInVersion100, WrongDateAndToken,
    TokenInVersion101, TokenInVersion102
}
