/// <summary>
/// Parameterless void delegate types, several used as manager event signatures.
/// </summary>
public delegate void GuestHandler();

public delegate void NewTime();

public delegate void PathEnded();

public delegate void RestaurantHandler();

public delegate void SuppliesAvailable();

public delegate void UpdateAI();
